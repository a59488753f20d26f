/*
 * Drives the example scene end to end under xUnit: each test calls Program.Load with PlayerPrefs
 * entries, sends command lines through Program.Do, then checks the printed lines, positions,
 * rotations, component names or saved prefs. The constructor sends the console to a StringWriter;
 * the Do helper clears it, runs its lines and returns what they printed, while Object and
 * Components look objects up by name. Load clears PlayerPrefs each time, but static fields such as
 * Time.timeScale, CharContoller.runtype and CameraController.isMagnet carry over, and some tests
 * set them before or after Load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job of ../shared/jobs.md, through the example's scene and commands,
// then the rules those jobs rest on. PlayerPrefs, Time and the console are shared: one class.
public class JobTests
{
  readonly StringWriter output = new StringWriter();
  GameObject game;

  public JobTests ()
  {
    // xUnit makes a new instance for every test, so this points the process-wide console at that
    // test's own writer.
    Console.SetOut(output);
  }

  void Load (params string[] prefs)
  {
    game = Program.Load(prefs);
  }

  // The lines that the commands print.
  string[] Do (params string[] lines)
  {
    // Drops whatever Load or earlier commands printed, so only this call's lines come back.
    output.GetStringBuilder().Clear();
    foreach (var line in lines) Program.Do(game, line);
    return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
  }

  Transform Object (string name)
  {
    // Null once an object has left Game's tree.
    return Program.Find(game, name)?.transform;
  }

  string Components (string name)
  {
    // Names are class names in the order added, for example 'Animator CameraController
    // PauseScreen'.
    return string.Join(" ", Program.Find(game, name).GetComponents<Component>().Select(c => c.name));
  }

  [Fact]
  public void BoxLaunchesOnlyAfterGoBoxAndStopsAfterSixteenFrames ()
  {
    Load();
    // Frames also run before GoBox, to show that they don't launch the box.
    Do("frames 3", "Box GoBox", "frames 20");
    Transform box = Object("Box");
    Assert.Equal((16f, 0f, 64f), (box.localPosition.x, box.localPosition.y, box.localPosition.z));
    // With only y and w set, this is a 240-degree turn about y: y = sin(120°) ≈ 0.866 and w =
    // cos(120°) = -0.5.
    Assert.Equal(0.866, box.localRotation.y, 3);
    Assert.Equal(-0.5, box.localRotation.w, 3);
  }

  [Fact]
  public void TrafficCarsTurnAndDriveByTheirTag ()
  {
    Load();
    Program.Find(game, "Road").AddComponent("CarControll");
    // Road's CarControll was added after Load's Start pass, so Start is sent by hand.
    Do("Road Start", "frames 2");
    Quaternion fwd = Object("CarF").Find("car").localRotation, bck = Object("CarB").Find("car").localRotation;
    // A 180-degree turn about y gives y = sin(90°) = 1 and w = cos(90°), which in float is only
    // near 0, hence the rounding.
    Assert.Equal((0, 1, 0, 0), (fwd.x, fwd.y, fwd.z, Math.Round(fwd.w, 3)));
    Assert.Equal((0, 0, 0, 1), (bck.x, bck.y, bck.z, bck.w));
    Assert.Equal((2f, -2f, 0f), (Object("CarF").localPosition.x, Object("CarB").localPosition.x, Object("Road").localPosition.x));
  }

  [Fact]
  public void HitDestroysTheHitCarOnly ()
  {
    Load();
    Do("trigger HitF");
    // CarF is no longer reachable from Game, while CarB stays.
    Assert.Null(Object("CarF"));
    Assert.NotNull(Object("CarB"));
  }

  [Fact]
  public void LevelStartResetsAndShowsTheSavedWord ()
  {
    // Set before Load to show that waking the scene resets them.
    CameraController.isMagnet = 1;
    Application.targetFrameRate = 0;
    Load("countinue=3", "missid=-1", "word=PIZZA");
    Assert.Equal((0, 0, 60), (PlayerPrefs.GetInt("countinue"), CameraController.isMagnet, Application.targetFrameRate));
    Assert.Equal("Animator CameraController ShowWord", Components("Camera"));
    // An empty saved word adds no ShowWord.
    Load("missid=-1", "word=");
    Assert.Equal("Animator CameraController", Components("Camera"));
  }

  [Fact]
  public void PlayerAnimationsAndLaneChangesStopAtTheEdges ()
  {
    Load();
    var lines = Do(new[] { 1, 2, 3, 4, 8, -1, -1, -2, -2, -2, -1 }.Select(s => "Camera SetCmState " + s).ToArray());
    // Eleven commands give nine lines, so two of them play nothing.
    Assert.Equal(new[] { "left", "mright", "right", "mleft", "jumpi", "goleft", "golmid", "gor", "gormid" }.Select(s => "Camera plays " + s), lines);
    lines = Do("Camera SetCmState 5", "Camera SetCmState 6", "Camera SetCmState 7");
    // The 'Game: ...' lines are messages that no script on Game receives.
    Assert.Equal(new[] { "Camera plays bonco", "Game: MissFinished", "Camera plays boget", "Game: HighSpeed", "Camera plays missuc", "Game: MissFinished" }, lines);
    // The clone ends under Camera at its local origin.
    Transform confet = Object("Camera").Find("confet(Clone)");
    Assert.Equal((0f, 0f, 0f), (confet.localPosition.x, confet.localPosition.y, confet.localPosition.z));
  }

  [Fact]
  public void PauseAndResumeInFreeRunAndMissionMode ()
  {
    Load();
    // Set after Load, so the commands below start from runtype 2.
    CharContoller.runtype = 2;
    var lines = Do("Camera GamePaused 1200 45 3", "Camera GamePaused 1 2 3");
    // The second pause adds no lines.
    Assert.Equal(new[] { "Player: SetStay", "Camera: SetStatics 1200,7000,45,350,3,1", "ButtonSound plays" }, lines);
    Assert.Equal((0f, "Animator CameraController PauseScreen"), (Time.timeScale, Components("Camera")));
    Assert.Equal(new[] { "Player: SetGoGo" }, Do("Camera Resumed"));
    Assert.Equal((1f, 0, "Animator CameraController"), (Time.timeScale, CharContoller.runtype, Components("Camera")));
    Load("missid=1");
    Assert.Contains("Camera: SetStatics 1,190,3,1200,45", Do("Camera GamePaused 1200 45 3"));
    Assert.Equal("Animator CameraController MissionPause", Components("Camera"));
    Do("Camera Resumed");
    Assert.Equal("Animator CameraController", Components("Camera"));
  }

  [Fact]
  public void FailureLoadsTheTutorialOrOffersAContinue ()
  {
    Load("tuto=0");
    // With tuto 0 a failure only loads level 1.
    Assert.Equal(new[] { "Level 1 loaded" }, Do("Camera GameFailed 100 10 1"));
    Load("tuto=1");
    var lines = Do("Camera GameFailed 100 10 1");
    Assert.Equal(new[] { "Player: SetStay", "Camera: DisplayAds", "Player: PassiveDriver", "Camera: PizzaCount 1" }, lines);
    Assert.Equal("Animator CameraController ContinueScreen", Components("Camera"));
  }

  [Fact]
  public void PizzaCountDoublesToSixtyFourAndStays ()
  {
    Load("tuto=1");
    var lines = Do(Enumerable.Repeat(new[] { "Camera GameFailed 1 1 1", "Camera Goon" }, 8).SelectMany(l => l).ToArray());
    // Eight failures, each followed by Goon: the count doubles from 1, and the eighth stays at 64.
    Assert.Equal(new[] { 1, 2, 4, 8, 16, 32, 64, 64 }.Select(n => "Camera: PizzaCount " + n), lines.Where(l => l.Contains("PizzaCount")));
  }

  [Fact]
  public void FailureInMissionModeAfterAContinueEndsTheMission ()
  {
    Load("tuto=1", "missid=1");
    Do("set countinue=1", "Camera GameFailed 3000 50 200");
    // mm ends one past missid, here 1 + 1 = 2, as in the mission tests below.
    Assert.Equal((2, "Animator CameraController MissionSuccess"), (PlayerPrefs.GetInt("mm"), Components("Camera")));
  }

  [Fact]
  public void ContinueOnlyAfterAFailureBringsTheRunBack ()
  {
    Load("tuto=1");
    // Goon with no failure before it prints nothing.
    Assert.Empty(Do("Camera Goon"));
    Do("Camera GameFailed 100 10 1", "Camera SetCmState -1", "Camera DrawBar 1");
    CharContoller.runtype = 2;
    var lines = Do("Camera Goon", "Camera SetCmState -1");
    // After Goon, SetCmState -1 plays goleft again.
    Assert.Equal(new[] { "Camera plays wait", "Road: ClearRoad", "Player: SetGoGo", "Camera: CdGetAd", "Camera plays goleft" }, lines);
    Assert.Equal((0, 0), (CharContoller.runtype, CameraController.isMagnet));
    Assert.DoesNotContain("ContinueScreen", Components("Camera"));
  }

  [Fact]
  public void RunEndedSavesTheWinsAndRaisesFreedomAtTheGoals ()
  {
    Load("tuto=1", "record=9000", "gold=100");
    Assert.Empty(Do("Camera TimeFailed"));
    // TimeFailed printed nothing above; after a failure it ends the run.
    var lines = Do("Camera GameFailed 7000 350 1", "Camera TimeFailed");
    // Skip(4) drops the failure's own four lines; gold goes 100 + 350 = 450, and record stays 9000
    // against 7000.
    Assert.Equal(new[] { "Player: CloseDriver", "PlayerPrefs gold = 450", "Camera: SetStatics 7000,350,1", "PlayerPrefs freedom = 2", "Camera: ShowSubwayBanner" }, lines.Skip(4));
    Assert.Equal((9000, "Animator CameraController EndScreen"), (PlayerPrefs.GetInt("record"), Components("Camera")));
    Load("tuto=1");
    Do("Camera GameFailed 7000 349 1", "Camera TimeFailed");
    // With 349 instead of 350, freedom stays 0, and the record, unset before, becomes 7000.
    Assert.Equal((7000, 0), (PlayerPrefs.GetInt("record"), PlayerPrefs.GetInt("freedom")));
  }

  [Fact]
  public void MissionRowJudgesTheCounter ()
  {
    Load("tuto=1", "missid=19");
    Do("Camera GameFailed 3000 50 2200", "Camera TimeFailed");
    Assert.Equal((20, "Animator CameraController MissionSuccess"), (PlayerPrefs.GetInt("mm"), Components("Camera")));
    Load("tuto=1", "missid=19");
    Assert.Contains("Camera: SetStatics 1,2100,2099,3000,5000", Do("Camera GameFailed 3000 5000 2099", "Camera TimeFailed"));
    // The same mission succeeds with 2200 and fails with 2099, which also resets mm to 0.
    Assert.Equal((0, "Animator CameraController MissionFailed"), (PlayerPrefs.GetInt("mm"), Components("Camera")));
  }

  [Fact]
  public void MissionWonRewardsOnlyItsRewardMissions ()
  {
    Load("missid=7");
    var lines = Do("Camera MissSucc 1000 100 5");
    Assert.Equal(new[] { "Camera: DisplayAds", "PlayerPrefs record = 1000", "PlayerPrefs gold = 100", "Player: SetStay", "Player: CloseDriver" }, lines);
    Assert.Equal("Animator CameraController RewardScreen", Components("Camera"));
    // SetReward moves mm from 7 to 8 and replaces RewardScreen with MissionSuccess.
    Assert.Equal(new[] { "PlayerPrefs mm = 8", "Camera: ShowSubwayBanner", "Camera: SetStatics 7,5,5,1000,100" }, Do("Camera SetReward"));
    Assert.Equal("Animator CameraController MissionSuccess", Components("Camera"));
    Load("missid=2");
    // Mission 2 skips the reward screen and goes straight to success.
    Do("Camera MissSucc 1000 100 5");
    Assert.Equal((3, "Animator CameraController MissionSuccess"), (PlayerPrefs.GetInt("mm"), Components("Camera")));
  }

  [Fact]
  public void PowerUpBarsStackAndAreClearedOnPause ()
  {
    Load();
    var lines = Do("Camera DrawBar 1", "Camera DrawBar 2", "Camera DrawBar 2", "Camera FiniBar 2", "Camera DrawBar 2", "Camera DrawBar 5");
    Assert.Equal(new[] { "Camera: SetVer 1", "Camera: EnergyFull", "Camera: VerDown", "Camera: SetVer 1", "Camera: SetVer 2" }, lines);
    // Six commands give five lines; three DrawBar 2 and one FiniBar 2 leave two Bare2.
    Assert.Equal("Animator CameraController Bare1 Bare2 Bare2 Bare5", Components("Camera"));
    // Pausing sends ByDest, which no script on Camera receives.
    Assert.Contains("Camera: ByDest", Do("Camera GamePaused 1 2 3"));
  }

  [Fact]
  public void SoundsPlayTheirSources ()
  {
    Load();
    var lines = Do("Camera PlaySos 1", "Camera PlaySos 2", "Camera PlaySos 3", "Camera PlaySos 4");
    // Four commands give five lines; the clip named count comes from a file found by
    // Resources.Load.
    Assert.Equal(new[] { "ButtonSound plays", "BeepSound plays", "ButtonSound plays", "BeepSound plays", "BeepSound plays count" }, lines);
  }

  [Fact]
  public void WordsAndPizzas ()
  {
    Load("word=PIZZA", "pizza=3");
    Do("Camera WordTaked", "Camera AddHeeyPizza");
    // Taking the word drops its first letter, PIZZA to IZZA, and the pizza count goes from 3 to 4.
    Assert.Equal(("IZZA", 1, 4, "Animator CameraController ShowWord"),
      (PlayerPrefs.GetString("word"), PlayerPrefs.GetInt("useword"), PlayerPrefs.GetInt("pizza"), Components("Camera")));
    Do("Camera ShowWordGift");
    Assert.Equal("Animator CameraController WordGift", Components("Camera"));
    // These three commands leave neither the gift nor the word screen.
    Do("Camera NoGift", "Camera WordTaked", "Camera UnShowWords");
    Assert.Equal("Animator CameraController", Components("Camera"));
  }
}
