/*
 * Plays nights through Play.Night with one setting changed and checks the night's systems: clock,
 * power, generator, fuses, signal, mask gas, laptop cameras, head turning and the lamp. Results
 * are read from the screen text and from components found with Play.Get.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class NightTests
{
    [Fact]
    public void StoryPlaysTheSavedNightWithAllItsSettings()
    {
        Play.Start(Play.Save(2));
        var game = Play.Do("click Play");
        var manager = Play.Get<GameManager>();
        Assert.True(Globals.storyMode);
        // Story night n is storyNights[n - 1]; here that is night 2.
        Assert.Same(Host.storyNights[1], Globals.gamescr);
        Assert.Equal((9f, 1.5f, 4.4f, true), (manager.generatorTapAdd, manager.generatorEnergyDecrease, manager.repairSignalTime, manager.ENABLE_FUSE));
        Assert.Equal(240, Application.targetFrameRate);
        Assert.Contains("Night Name: Night 2\n", game);
        Assert.Contains("Lamp 1 light", game);
        Assert.DoesNotContain("Night Intro", Play.Do("wait 4"));
    }

    [Fact]
    public void ClockRunsByTheNightsTimeSpeedUntilTheMorningWins()
    {
        Assert.Contains("Clock: 1 AM\n", Play.Night(night => night.gameTimeSpeedMultip = 100f));
        Assert.Contains("Clock: 2 AM\n", Play.Do("wait 0.7"));
        Assert.Contains("Clock: 5 AM\n", Play.Do("wait 2"));
        // At 100 times speed the clock shows 2 AM by 0.7 s, 5 AM by 2.7 s and the win by 3.1 s; a
        // story win moves currentNight from 1 to 2.
        Assert.StartsWith("== Win", Play.Do("wait 0.4"));
        Assert.Equal(2, Globals.currentNight);
    }

    [Fact]
    public void PowerFallsByUsageAndRunsOut()
    {
        Play.Night(night => night.energyDecreaseMultip = 35f);
        Assert.Contains("Energy: 100%\nUsage: I\n", Play.Do("wait 1"));
        Assert.Contains("Energy: 80%\nUsage: III\n", Play.Do("click Laptop", "wait 1"));
        Play.Get<GameManager>().fuseEnergy = -1f;
        // A negative fuseEnergy pushes usage to seven bars, which takes 60 points in the next
        // second and empties the rest in the one after.
        Assert.Contains("Energy: 20%\nUsage: IIIIIII\n", Play.Do("wait 1"));

        Assert.StartsWith("== Lose", Play.Do("wait 1"));
        Assert.Equal((1, "The electricity is out."), (Globals.loseId, Globals.loseHint));
    }

    [Fact]
    public void GeneratorRunsDownIsWoundUpAndBreaks()
    {
        Play.Night(night => night.generatorEnergyDecrease = 40f);
        var manager = Play.Get<GameManager>();
        Play.Do("click Laptop", "wait 1");
        var before = manager.generator_energy;
        Assert.DoesNotContain("Generator Alert", Play.Do("click Generator"));
        // A tap adds 9 here; the 0.8 equals the 40-per-second drain over 0.02 s.
        Assert.Equal(before + 9f - 0.8f, manager.generator_energy, 3);
        // The alert shows within 1.1 s of that tap, and the generator breaks a second later,
        // losing with loseId 1.
        Assert.Contains("Generator Alert", Play.Do("wait 1.1"));

        Assert.StartsWith("== Lose", Play.Do("wait 1"));
        Assert.Equal((1, "The generator is broken."), (Globals.loseId, Globals.loseHint));
    }

    [Fact]
    public void GeneratorIsCappedAndDeadWithoutSignal()
    {
        Play.Night();
        var manager = Play.Get<GameManager>();
        Play.Do("click Laptop", "click Generator");
        // After a tap the level stays just under the 100 cap. Without signal a tap adds nothing,
        // so only a further 0.03 drains.
        Assert.Equal(100f - 0.03f, manager.generator_energy, 3);
        manager.signalEnergy = 0f;
        Play.Do("click Generator");
        Assert.Equal(100f - 0.06f, manager.generator_energy, 3);
    }

    [Fact]
    public void FusesRunDownAndAreRepairedFromTheirCamera()
    {
        Play.Night();
        var manager = Play.Get<GameManager>();
        manager.fuseEnergy = 4.5f;
        var screen = Play.Do("click Laptop", "click Cam 2", "wait 0.5");
        Assert.Contains("Fuse Alert", screen);
        Assert.Contains("buttons: Fuse,", screen);
        Play.Do("click Fuse");
        Assert.InRange(manager.fuseEnergy, 33.9f, 93.9f);
    }

    [Fact]
    public void FuseIsClickableAtSixAndRepairedOnlyAtFourWithSignal()
    {
        Play.Night(night => night.ENABLE_FUSE = false);
        var manager = Play.Get<GameManager>();
        manager.fuseEnergy = 6.5f;
        Assert.DoesNotContain("Fuse,", Play.Do("click Laptop", "click Cam 2"));
        manager.fuseEnergy = 5f;
        var screen = Play.Do("wait 0.02", "click Fuse");
        Assert.Contains("buttons: Fuse,", screen);
        Assert.DoesNotContain("Fuse Alert", screen);
        // With ENABLE_FUSE off, the level stays exactly 5 through the wait, and at 5 a click
        // repairs nothing.
        Assert.Equal(5f, manager.fuseEnergy);

        manager.fuseEnergy = 4f;
        manager.signalEnergy = 0f;
        Play.Do("click Fuse");
        Assert.Equal(4f, manager.fuseEnergy);
        manager.signalEnergy = 50f;
        Play.Do("click Fuse");
        // At 4 the click repairs only when there is signal; with signal 50 the level lands between
        // 34 and 94.
        Assert.InRange(manager.fuseEnergy, 34f, 94f);
    }

    [Fact]
    public void LostSignalIsRepairedOverTheNightsRepairTime()
    {
        Play.Night();
        var manager = Play.Get<GameManager>();
        manager.signalEnergy = 0.01f;
        var lost = Play.Do("click Laptop");
        Assert.Contains("Wifi Text: No signal\n", lost);
        Assert.Contains("Wifi: [wifi_off]\n", lost);
        Assert.Contains("Signal Alert", lost);
        Assert.Contains("No Signal", lost);

        var repairing = Play.Do("click Signal", "wait 4");
        // The repair bar counts up to the night's repair time, 4.1 here, and the signal stays lost
        // until the bar is full.
        Assert.Contains("Signal Repair Bar: 4/4.1\n", repairing);
        Assert.Contains("Wifi Text: No signal\n", repairing);
        Assert.Contains("Wifi Text: Good\n", Play.Do("wait 0.5"));
        Assert.InRange(manager.signalEnergy, 54f, 110f);
    }

    [Fact]
    public void MaskFillsWithGasWhileOnAndClearsWhileOff()
    {
        Play.Night(night => (night.maskGasIncrease, night.maskGasDecrease) = (30f, 60f));
        var on = Play.Do("click Mask", "wait 1");
        Assert.Contains("Mask Overlay", on);
        // Gas rises at 30 per second with the mask on and reads 31% after the click and a 1-second
        // wait.
        Assert.Contains("Gas: Potion: 31%\n", on);
        var off = Play.Do("click Mask", "wait 0.5");
        Assert.DoesNotContain("Mask Overlay", off);
        Assert.DoesNotContain("Gas:", off);
    }

    [Fact]
    public void LaptopShowsOnlyTheChosenCameraEachInItsOwnLowResTexture()
    {
        Play.Night();
        var open = Play.Do("click Mask", "click Laptop");
        Assert.Contains("Laptop Screen", open);
        // With the laptop open, only the camera post-processing runs, the mask comes off and the
        // render scale drops to 0.5.
        Assert.Contains("Postprocess Camera", open);
        Assert.DoesNotContain("Postprocess Player", open);
        Assert.DoesNotContain("Mask Overlay", open);
        Assert.Contains("sounds: laptop\n", open);
        Assert.Equal(0.5f, Play.Get<PlayerController>().urpAsset.renderScale);

        var camera2 = Play.Do("click Cam 2");
        Assert.Contains("Camera 2 view", camera2);
        Assert.Contains("Camera 2 light", camera2);
        Assert.DoesNotContain("Camera 1 view", camera2);
        Assert.DoesNotContain("No Signal", camera2);
        Assert.Contains("sounds: camera_change\n", camera2);
        Assert.Equal(new[] { "Camera 2" }, Object.FindObjectsOfType<AudioListener>().Where(l => l.enabled).Select(l => l.name));
        Assert.Equal("shum", Play.Get<PlayerController>().shumAnim.state);
        Assert.NotNull(Host.Find("Fuse"));
        Assert.Null(Host.Find("Generator"));

        // На экран выходит кадр камеры в низком разрешении, у каждой камеры своя текстура
        var textures = new[] { Graphics.screen, null, null };
        Assert.Contains("No Signal", Play.Do("click Cam 3"));
        textures[1] = Graphics.screen;
        Play.Do("click Cam 1");
        textures[2] = Graphics.screen;
        // Graphics.screen is the stub's record of the last texture sent to the screen with a null
        // destination, so it is read once per camera.
        Assert.Equal(3, textures.Distinct().Count(t => t.width == 640 && t.height == 360));
        Play.Start();
        Assert.DoesNotContain(textures, t => t.IsCreated());
    }

    [Fact]
    public void PointingAtASideTurnsTheHeadUpToMaxAngleButNotFromTheLaptop()
    {
        Play.Night();
        Assert.Contains("head turned: -2.04\n", Play.Do("point Look Left", "wait 1"));
        // At the default rotation speed, a second of pointing left turns the head to -2.04, and it
        // stays there after the pointer leaves.
        Assert.Contains("head turned: -2.04\n", Play.Do("leave", "wait 1"));
        Play.Get<PlayerController>().rotationSpeed = 100f;
        Assert.Contains("head turned: 45\n", Play.Do("point Look Right", "wait 1"));
        // At speed 100 the turn stops at the 45 limit; with the laptop open, pointing turns
        // nothing.
        Assert.Contains("head turned: 45\n", Play.Do("click Laptop", "point Look Left", "wait 1"));
    }

    [Fact]
    public void PhoneTargets60FramesAndTurnsOnlyWhileTheTouchIsHeld()
    {
        Play.Start(platform: RuntimePlatform.Android);
        Play.Do("click Play");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains("head turned: 0\n", Play.Do("point Look Right", "wait 0.5"));
        Assert.Contains("head turned: 2\n", Play.Do("hold Look Right", "wait 1"));
        // On Android, pointing alone turns nothing; only a held touch does, reaching 2 after a
        // second, and after release the value grows by just 0.04 more.
        Assert.Contains("head turned: 2.04\n", Play.Do("release", "wait 1"));
    }

    [Fact]
    public void HoldingTheLightButtonLightsItsLampButNotFromTheLaptop()
    {
        Play.Night();
        var held = Play.Do("hold Light Button", "wait 0.02");
        Assert.Contains("Lamp Light light", held);
        Assert.Contains("Usage: II\n", held);
        var released = Play.Do("release", "wait 0.02");
        Assert.DoesNotContain("Lamp Light light", released);
        Assert.Contains("Usage: I\n", released);
        // Holding the light button lights Lamp Light and adds one usage bar, and releasing undoes
        // both; from the laptop the button lights nothing.
        Assert.DoesNotContain("Lamp Light light", Play.Do("click Laptop", "hold Light Button", "release"));
    }
}
