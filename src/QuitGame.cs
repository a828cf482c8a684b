/*
 * Logs, then quits the application, which the editor ignores.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void Quit()
    {
        Debug.Log("Game is quitting...");
        Application.Quit();
    }
}
