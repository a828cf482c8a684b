/*
 * Unit tests that build each script's component in a fresh scene, wire its fields and listeners
 * directly, advance frames with Host.Step or Run, and check positions, volumes, active flags,
 * event counts and logged errors.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

public class ScriptTests : SceneTest
{
    [Fact]
    public void FallMovesToItsTargetThenReportsCompletion()
    {
        // The faller starts 5 above a target left at the origin, so half a second should bring it
        // to 2.5.
        Fall fall = new GameObject("faller").AddComponent<Fall>();
        fall.transform.position = new Vector3(0f, 5f, 0f);
        Set(fall, "targetPosition", new GameObject("target").transform);
        Fall.FallEvent complete = new Fall.FallEvent();
        int completions = 0;
        complete.AddListener(() => completions++);
        Set(fall, "onFallComplete", complete);

        Host.Step(0.5f);
        Assert.Equal(2.5f, fall.transform.position.y, 3);
        Host.Step(0.5f);
        // Completion is expected only on the third step, with the faller exactly on the target.
        Assert.Equal(0, completions);
        Host.Step(0.5f);
        Assert.Equal(Vector3.zero, fall.transform.position);
        Assert.Equal(1, completions);
    }

    [Fact]
    public void SpriteMoverGoesToEitherPositionAndCanBeRedirected()
    {
        SpriteMover mover = new GameObject("mover").AddComponent<SpriteMover>();
        mover.positionOneTransform = new GameObject("one").transform;
        mover.positionOneTransform.position = new Vector3(-4f, 0f, 0f);
        mover.positionTwoTransform = new GameObject("two").transform;
        mover.positionTwoTransform.position = new Vector3(4f, 0f, 0f);

        mover.MoveToPositionTwo();
        Host.Step(0.5f);
        Assert.Equal(2.5f, mover.transform.position.x, 3);
        // Redirecting from 2.5 toward -4 at the same pace lands at 0 after the next half second.
        mover.MoveToPositionOne();
        Host.Step(0.5f);
        Assert.Equal(0f, mover.transform.position.x, 3);
        // Two more half-second steps would overshoot to -5 at that pace, so the exact -4 shows the
        // move stops on the target.
        Run(1f, 0.5f);
        Assert.Equal(new Vector3(-4f, 0f, 0f), mover.transform.position);
    }

    [Fact]
    public void CameraMoverGoesOverTheTargetAtItsDepth()
    {
        CameraMover mover = new GameObject("camera").AddComponent<CameraMover>();
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(3f, 4f, 7f);

        // No frame step runs: x and y follow the target at once, while z becomes -10 rather than
        // the target's 7.
        mover.MoveCameraToTarget(target);

        Assert.Equal(new Vector3(3f, 4f, -10f), mover.transform.position);
    }

    [Fact]
    public void CameraMoverWithoutTargetLogsAnErrorAndStays()
    {
        CameraMover mover = new GameObject("camera").AddComponent<CameraMover>();

        // A null target must write to the error stream and leave the camera at the origin.
        Assert.Contains("Target position is not assigned!", ErrorsOf(() => mover.MoveCameraToTarget(null)));
        Assert.Equal(Vector3.zero, mover.transform.position);
    }

    [Fact]
    public void VolumeFaderFadesOverItsDurationAndStopsTheSoundAtZero()
    {
        GameObject music = new GameObject("music");
        AudioSource source = music.AddComponent<AudioSource>();
        source.Play();
        VolumeFader fader = music.AddComponent<VolumeFader>();
        fader.fadeDuration = 2f;
        Host.Step(0f);

        fader.StartFade(0f);
        // Four quarter-second steps cover half the two-second fade, so volume should be 0.5 with
        // the sound still playing.
        Run(1f, 0.25f);
        Assert.Equal(0.5f, source.volume, 3);
        Assert.True(source.isPlaying);
        Run(1f, 0.25f);
        Assert.Equal(0f, source.volume);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void VolumeFaderWithoutAudioSourceLogsAnError()
    {
        VolumeFader fader = new GameObject("fader").AddComponent<VolumeFader>();

        // The missing AudioSource is reported on the first frame; the later StartFade and step
        // only need to not throw.
        Assert.Contains("AudioSource component not found!", ErrorsOf(() => Host.Step(0.1f)));
        fader.StartFade(0f);
        Host.Step(0.1f);
    }

    [Fact]
    public void SimpleButtonClickPlaysItsSoundAndInvokesOnClick()
    {
        SimpleButton button = new GameObject("button").AddComponent<SimpleButton>();
        button.clickSound = new AudioClip();
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        Host.Step(0.1f);

        button.gameObject.SendMessage("OnMouseDown");

        Assert.Equal(1, clicks);
        // The test adds no AudioSource, so the button must supply its own.
        Assert.True(button.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HoverObjectSwapsTheGroupsWhileThePointerIsOver()
    {
        HoverObject hover = new GameObject("hover").AddComponent<HoverObject>();
        GameObject hidden = new GameObject("hidden"), shown = new GameObject("shown");
        hover.objectsToHide = new[] { hidden };
        hover.objectsToShow = new[] { shown };
        // Before any pointer event, the first frame leaves the hidden group active and the shown
        // one inactive.
        Host.Step(0.1f);
        Assert.True(hidden.activeSelf);
        Assert.False(shown.activeSelf);

        hover.gameObject.SendMessage("OnMouseEnter");
        Assert.False(hidden.activeSelf);
        Assert.True(shown.activeSelf);

        hover.gameObject.SendMessage("OnMouseExit");
        Assert.True(hidden.activeSelf);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void ActiveObjectsCheckerFiresEachFrameWhileEnoughObjectsAreActiveInTheHierarchy()
    {
        ActiveObjectsChecker checker = new GameObject("checker").AddComponent<ActiveObjectsChecker>();
        GameObject active = new GameObject("active"), parent = new GameObject("parent"), child = new GameObject("child");
        child.transform.parent = parent.transform;
        // The child stays active itself but is inactive in the hierarchy under this parent, so at
        // first only one of the two required objects counts.
        parent.SetActive(false);
        checker.objectsToCheck.AddRange(new[] { active, child });
        checker.requiredActiveCount = 2;
        int fired = 0;
        checker.onRequiredActiveObjects.AddListener(() => fired++);

        Host.Step(0.1f);
        Assert.Equal(0, fired);
        parent.SetActive(true);
        // Two 0.1-second frames with both active give two firings, one per frame.
        Run(0.2f, 0.1f);
        Assert.Equal(2, fired);
        // One active object is below the required 2, so the count stays put.
        active.SetActive(false);
        Host.Step(0.1f);
        Assert.Equal(2, fired);
    }

    [Fact]
    public void SceneChangerLoadsTheNamedSceneInPlaceOfTheCurrentOne()
    {
        SceneChanger changer = new GameObject("changer").AddComponent<SceneChanger>();
        GameObject other = new GameObject("other");

        // Loading is expected to replace the scene, destroying the other object and the changer
        // itself; Unity's == null is true for destroyed objects.
        changer.ChangeScene("Level2");

        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.True(other == null);
        Assert.True(Object.FindObjectOfType<SceneChanger>() == null);
    }

    [Fact]
    public void QuitGameQuitsTheApplication()
    {
        int quits = 0;
        System.Action quitting = () => quits++;
        Application.quitting += quitting;

        new GameObject("quit").AddComponent<QuitGame>().Quit();

        // Detached before the assert so a failure cannot leave it subscribed for later tests.
        Application.quitting -= quitting;
        Assert.Equal(1, quits);
    }
}
