/*
 * Drives a DialogManager and a SpriteFadeTransition through Host frames and checks the text and
 * alphas after each step. Helpers give the dialog a typing speed equal to the frame length, so the
 * assertions expect one more letter per frame. Click and Return press input that lasts only for
 * the single frame they step.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class DialogTests : SceneTest
{
    const float Tick = 0.125f;

    static DialogManager Dialog(params string[] lines)
    {
        GameObject box = new GameObject("dialog");
        DialogManager dialog = box.AddComponent<DialogManager>();
        dialog.textDisplay = box.AddComponent<TMP_Text>();
        dialog.typingSpeed = Tick;
        dialog.lines = lines;
        return dialog;
    }

    static string Frame(DialogManager dialog)
    {
        Host.Step(Tick);
        return dialog.textDisplay.text;
    }

    static string Click(DialogManager dialog)
    {
        Host.PressMouseButton(0);
        return Frame(dialog);
    }

    static string Return(DialogManager dialog)
    {
        Host.PressKey(KeyCode.Return);
        return Frame(dialog);
    }

    [Fact]
    public void DialogTypesClicksThroughAutoSkipsAndSkipsToTheEnd()
    {
        DialogManager dialog = Dialog("Hey", "Go", "Bye");
        AudioClip voice = new AudioClip();
        dialog.audioClips = new[] { voice };
        UnityEvent second = new UnityEvent();
        dialog.lineEvents = new[] { null, second };
        dialog.autoSkipLines = new[] { false, true };
        int secondEvents = 0, ends = 0;
        second.AddListener(() => secondEvents++);
        dialog.onAllLinesDisplayed.AddListener(() => ends++);

        // The first step also starts the new scripts, so the first letter and the first line's
        // clip are expected at once.
        Assert.Equal("H", Frame(dialog));
        AudioSource audio = dialog.GetComponent<AudioSource>();
        Assert.Same(voice, audio.clip);
        Assert.True(audio.isPlaying);
        Assert.Equal("He", Frame(dialog));
        Assert.Equal("Hey", Click(dialog));
        Assert.False(audio.isPlaying);
        Assert.Equal("Hey", Frame(dialog));
        // The second line has auto-skip on, so this click shows "G" and fires that line's event.
        // The frames after it go on to the third line with no click.
        Assert.Equal("G", Click(dialog));
        Assert.Equal(1, secondEvents);
        Assert.Equal("Go", Frame(dialog));
        Assert.Equal("B", Frame(dialog));
        Assert.Equal("By", Frame(dialog));
        Assert.Equal("Bye", Frame(dialog));
        // The end event waits for a click after the last line, and a further click does not fire
        // it again.
        Frame(dialog);
        Assert.Equal(0, ends);
        Click(dialog);
        Assert.Equal(1, ends);
        Click(dialog);
        Assert.Equal(1, ends);

        // The reset is expected to show the first letter before any frame runs.
        dialog.ResetDialog();
        Assert.Equal("H", dialog.textDisplay.text);
        dialog.SetSkippable(false);
        Assert.Equal("He", Return(dialog));
        dialog.SetSkippable(true);
        Assert.Equal("Go", Return(dialog));
        Assert.Equal(2, secondEvents);
        // After a skip, the end event follows on its own once the last line is shown, with no
        // click; afterwards input fires nothing.
        Run(0.5f, Tick);
        Assert.Equal("Bye", dialog.textDisplay.text);
        Assert.Equal(1, ends);
        Run(0.5f, Tick);
        Assert.Equal(2, ends);
        Click(dialog);
        Return(dialog);
        Assert.Equal(2, ends);
    }

    [Fact]
    public void ReturnWhileTypingLeavesOnlyTheLastLine()
    {
        DialogManager dialog = Dialog("Hello", "World");
        Frame(dialog);
        Frame(dialog);

        // Two frames have typed "He", so this Return interrupts the typing. The display is
        // expected to end on the last line alone.
        Return(dialog);
        Run(2f, Tick);

        Assert.Equal("World", dialog.textDisplay.text);
    }

    [Fact]
    public void ReturnSkipsAgainAfterAResetDuringASkip()
    {
        DialogManager dialog = Dialog("Hello", "World");
        Frame(dialog);
        Return(dialog);

        // After a reset in the middle of a skip, the next Return is expected to skip to the last
        // line again.
        dialog.ResetDialog();

        Assert.Equal("World", Return(dialog));
    }

    [Fact]
    public void CrossfadeGoesBothWaysWithAPauseAtEachEnd()
    {
        SpriteFadeTransition fade = new GameObject("fade").AddComponent<SpriteFadeTransition>();
        fade.sprite1 = new GameObject("one").AddComponent<SpriteRenderer>();
        fade.sprite2 = new GameObject("two").AddComponent<SpriteRenderer>();
        fade.delayBetweenTransitions = 0.5f;

        // The expected alphas fit a fade of one unit per second: halfway at 0.5 s, done at 1 s,
        // held through the 0.5 s delay to 1.5 s, a quarter back at 1.75 s and fully back at 2.5 s.
        Run(0.5f, 0.25f);
        Assert.Equal((0.5f, 0.5f), (fade.sprite1.color.a, fade.sprite2.color.a));
        Run(0.75f, 0.25f);
        Assert.Equal((0f, 1f), (fade.sprite1.color.a, fade.sprite2.color.a));
        Run(0.25f, 0.25f);
        Assert.Equal((0f, 1f), (fade.sprite1.color.a, fade.sprite2.color.a));
        Run(0.25f, 0.25f);
        Assert.Equal((0.25f, 0.75f), (fade.sprite1.color.a, fade.sprite2.color.a));
        Run(0.75f, 0.25f);
        Assert.Equal((1f, 0f), (fade.sprite1.color.a, fade.sprite2.color.a));
    }
}
