/*
 * Checks the main menu and its helpers through Play: what a missing or saved progress file shows,
 * the periodic encrypted save, the challenge list, quitting, AudioCreator's sounds and the editor
 * shortcuts. Each test opens with Play.Start, which resets the progress globals, seeds Random with
 * 1 and replaces the save file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    [Fact]
    public void NewGameShowsNightOneAndPlayStartsIt()
    {
        var menu = "";
        // Play.Log catches the warning because Debug.LogWarning writes to Console.Error, which Log
        // swaps for a StringWriter.
        Assert.Contains("Warning: Файл сохранения не найден", Play.Log(() => menu = Play.Start()));
        Assert.StartsWith("== Menu", menu);
        Assert.Contains("Nights: Night 1\n", menu);
        Assert.Contains("Play Label: New Game\n", menu);
        Assert.DoesNotContain("Medals Label", menu);
        Assert.Contains("Locker Text", menu);
        Assert.Contains("buttons: Play, Exit\n", menu);
        // Without storyCompleted, Challenges is left out of the buttons and its text is grayed.
        Assert.Equal(Color.gray, Play.Get<MenuManager>().challengesButtonText.color);

        var game = Play.Do("click Play");
        Assert.StartsWith("== Game", game);
        Assert.Contains("Night Name: Night 1\n", game);
    }

    [Fact]
    public void MenuShowsTheSavedNightMedalsAndOpenChallenges()
    {
        var menu = Play.Start(Play.Save(3, true, "\"Medals/blackout\""));
        Assert.Contains("Nights: Night 3\n", menu);
        Assert.Contains("Play Label: Continue\n", menu);
        Assert.Contains("Medals Label: Medals\n", menu);
        Assert.Contains("Medal (Clone): [blackout]\n", menu);
        Assert.DoesNotContain("Locker Text", menu);
        Assert.Contains("buttons: Play, Challenges, Exit\n", menu);
        Assert.Contains("sounds: menu_theme (loop)\n", menu);
    }

    [Fact]
    public void ProgressIsSavedEncryptedEveryTwoSecondsAndLoadsAtTheNextStart()
    {
        Play.Start();
        Play.Do("wait 0.3");
        Globals.currentNight = 4;
        Globals.medals.Add("Medals/blackout");
        Globals.storyCompleted = true;
        // The first save, written within 0.3 s of start, still holds night 1; changes made after
        // it wait for the next periodic save.
        Assert.Contains("\"currentNight\": 1", EncryptionUtils.Decrypt(File.ReadAllText(Play.SavePath())));

        Play.Do("wait 2");
        var saved = File.ReadAllText(Play.SavePath());
        Assert.StartsWith("SAVE:", saved);
        // The file is written encrypted with a SAVE: prefix, and Start accepts it back as well as
        // the plain JSON that Play.Save builds.
        Assert.Contains("Nights: Night 4\n", Play.Start(saved));
        Assert.Equal(new[] { "Medals/blackout" }, Globals.medals);
        Assert.True(Globals.storyCompleted);
    }

    [Fact]
    public void ChallengesListTheirNightsAndPlayOutsideTheStory()
    {
        Play.Start(Play.Save(2, true));
        var list = Play.Do("click Challenges");
        Assert.Contains("Blackout Name: Blackout\nBlackout Difficulty: Hard\nCalm Name: Calm\nCalm Difficulty: Easy\n", list);
        Assert.Contains("Blackout Medal: [blackout]\nCalm Medal: [default_night]\n", list);

        var game = Play.Do("click Play Blackout");
        Assert.Contains("Night Name: Blackout\n", game);
        Assert.DoesNotContain("Lamp 1 light", game);
        // Challenges run with storyMode off, and Blackout has no Lamp 1 light.
        Assert.False(Globals.storyMode);
    }

    [Fact]
    public void ExitClicksAndQuits()
    {
        Play.Start();
        Assert.Contains("sounds: click\n", Play.Do("click Exit"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void SoundsArePinnedLoopedAndDestroyedAfterTheirClip()
    {
        Play.Start();
        var prefab = Resources.Load<GameObject>("AudioSystem/AudioSource");
        var owner = new GameObject("Owner");
        var clip = AudioClip.Create("beep", 44100, 1, 44100, false);
        // Given an owner and loop true, the sound is created under the owner and keeps playing.
        AudioCreator.CreateSound(prefab, new Vector3(), clip, 0.5f, 1.1f, owner, true);
        var music = owner.GetComponentsInChildren<AudioSource>().Single();
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal((0.5f, 1.1f), (music.volume, music.pitch));

        // Звук с пониженным тоном длится clip.length / pitch
        Resources.Register("Sounds/beep", clip);
        AudioCreator.CreateSoundByPath(prefab, new Vector3(), "Sounds/beep", 1f, 0.5f);
        AudioCreator.CreateSound(prefab, new Vector3(), clip, 1f, 0.5f);
        // The clip is 44100 samples at 44100 Hz, so 1 s long. At pitch 0.5 each non-looping copy
        // lasts 2 s, so at 1.5 s the music and both copies play, and by 2.1 s only the music
        // remains.
        Play.Do("wait 1.5");
        Assert.Equal(3, Object.FindObjectsOfType<AudioSource>().Count(s => s.clip == clip && s.isPlaying));
        Play.Do("wait 0.6");
        Assert.Equal(new[] { music }, Object.FindObjectsOfType<AudioSource>().Where(s => s.clip == clip));
        // A prefab without an AudioSource, here the owner object, only logs an error.
        Assert.Contains("AudioSource component is missing", Play.Log(() => AudioCreator.CreateSound(owner, new Vector3(), clip)));
    }

    [Fact]
    public void EditorPlaysTheEditorNightAndHasItsShortcuts()
    {
        // In the editor the Game scene can be launched directly, and it plays night 1.
        Assert.Contains("Night Name: Night 1\n", Play.Start(scene: "Game", editor: true));
        Assert.StartsWith("== Menu", Play.Do("key Escape"));
        Assert.StartsWith("== Win", Play.Do("click Play", "key LeftAlt"));
        var menu = Play.Do("key LeftAlt", "wait 0.1");
        Assert.StartsWith("== Menu", menu);
        Assert.Contains("sounds: \n", menu);

        Play.Do("key X");
        Assert.Equal(1, Globals.currentNight);
        Play.Do("key C", "key C", "key C", "key C", "key C");
        // Five presses of C from night 1 end at night 5, not 6.
        Assert.Equal(5, Globals.currentNight);
        Play.Do("key V");
        Assert.Equal(new[] { "Medals/template" }, Globals.medals);
        Play.Do("key B", "wait 2");
        Assert.Empty(Globals.medals);
        // The editor keeps its own save, saveDataDev.json, and the player's saveData.json stays
        // absent.
        Assert.True(File.Exists(Play.SavePath(editor: true)));
        Assert.False(File.Exists(Play.SavePath()));
    }
}
