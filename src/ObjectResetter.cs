using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implemented by components that ObjectResetter calls to restore custom state.
/// </summary>
public interface IResettable
{
    void ResetState();
}

/// <summary>
/// Captures each listed object and all of its descendants at Start and puts them back on demand.
/// </summary>
public class ObjectResetter : MonoBehaviour
{
    private struct InitialState
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public bool isActive;
        public Animator animator;
        public ParticleSystem[] particleSystems;
        public IResettable[] resettables;
    }

    [SerializeField] private GameObject[] objectsToReset; // Array to store objects to be reset
    /// <summary>
    /// Keyed by Transform, so an object listed twice or nested under another listed object is
    /// simply overwritten.
    /// </summary>
    private Dictionary<Transform, InitialState> initialStates = new Dictionary<Transform, InitialState>();

    void Start()
    {
        // Save initial states for each object in the array and its children
        foreach (GameObject obj in objectsToReset)
        {
            SaveInitialStates(obj.transform);
        }
    }

    void SaveInitialStates(Transform obj)
    {
        // Store the initial state in the dictionary
        InitialState state = new InitialState
        {
            position = obj.position,
            rotation = obj.rotation,
            scale = obj.localScale,
            isActive = obj.gameObject.activeSelf,
            animator = obj.GetComponent<Animator>(),
            particleSystems = obj.GetComponentsInChildren<ParticleSystem>(),
            resettables = obj.GetComponents<IResettable>()
        };
        // Position and rotation are world-space while scale is local, matching what gets restored.
        initialStates[obj] = state;

        // Save the initial state for all children
        foreach (Transform child in obj)
        {
            SaveInitialStates(child);
        }
    }

    public void ResetObjects()
    {
        // Reset each object that was captured to its initial state and its children
        foreach (GameObject obj in objectsToReset)
        {
            ResetTransform(obj.transform);
        }
    }

    void ResetTransform(Transform obj)
    {
        if (initialStates.TryGetValue(obj, out InitialState state))
        {
            // Reset transform properties
            obj.position = state.position;
            obj.rotation = state.rotation;
            obj.localScale = state.scale;
            // Restoring active state first lets the later Animator, particle and script calls act
            // on an object that is active again.
            obj.gameObject.SetActive(state.isActive);

            // Reset Animator component
            if (state.animator != null)
            {
                state.animator.Rebind();
                // Rebind brings the Animator back to default values, and Update(0) applies them in
                // this frame.
                state.animator.Update(0f);
            }

            // Reset Particle Systems
            foreach (ParticleSystem ps in state.particleSystems)
            {
                ps.Clear();
                ps.Play();
            }

            // Custom reset for scripts implementing IResettable
            foreach (IResettable resettable in state.resettables)
            {
                resettable.ResetState();
            }

            // Reinitialize components if necessary
            foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
            {
                script.enabled = false;
                script.enabled = true;
            }
        }

        // Reset all children recursively
        foreach (Transform child in obj)
        {
            ResetTransform(child);
        }
    }
}
