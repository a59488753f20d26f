/*
 * Runs the end-of-round flow from the camera: pausing, failing, continuing, and finishing missions
 * or free-play levels, plus power-up bars, sounds and collected words. Events arrive as
 * SendMessage calls, some carrying an int[] of results (infos), and scid gates the transitions: 0
 * lets GamePaused or GameFailed start, 1 lets Resumed, Goon or TimeFailed act, 2 blocks all of
 * them. Missions or FreeLevel turn infos into mms, which is sent by SetStatics to screen
 * components added by name. Progress persists in PlayerPrefs keys such as missid, freedom, mm,
 * record and gold.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraController : MonoBehaviour
{
  // Use this for initialization
  public void Start ()
	{
		// A missid below zero shows the stored word at start. A missid above zero routes the pause
		// and end paths to the mission variants.
		missid= PlayerPrefs.GetInt("missid");
		if (missid<0) ShowWords();
	}
	
	public void Awake ()
	{

		// Clears the continue counter each time the object awakes. isMagnet is static, so this
		// reset affects every instance.
		PlayerPrefs.SetInt("countinue",0);
		isMagnet=0;
      Application.targetFrameRate = 60;
      anim = GetComponent(typeof(Animator)) as Animator;
      
	}
	
	public void Update ()
	{
		// isjump 1 or -1 nudges z by 0.05 × ratecount, with ratecount dropping by one each frame.
		// With ratecount 10 the total is 0.05 × (10+9+...+1) = 2.75 units, after which isjump
		// returns to 0.
		if (isjump == 1) {
			if (ratecount > 0) {
				Vector3 pos = transform.localPosition;
				pos.z += 0.05f * ratecount;
				transform.localPosition = pos;
				ratecount--;
				if (ratecount==0) isjump=0;
				
			}
			
		}
		if (isjump == -1) {
			if (ratecount > 0) {
				Vector3 pos = transform.localPosition;
				pos.z += -0.05f * ratecount;
				transform.localPosition = pos;
				ratecount--;
				if (ratecount==0) isjump=0;
				
			}
			
		}
	}
	/// <summary>
	/// Maps an event code to a clip. Codes -1 and -2 step roid one lane down or up within -1..1 and
	/// play nothing at the edge. Codes 5 and 6 also notify the root, 7 runs MissionSucc, and
	/// unknown codes do nothing.
	/// </summary>
	public void SetCmState (int type)
	{
	 if (type==1)
		  anim.Play("left");
	 else if (type==2)
		  anim.Play("mright");
	 else if (type==3)
		  anim.Play("right");
	 else if (type==4)
		  anim.Play("mleft");
	 else if (type==-1)
	 {
	   if (roid== 1)
	   {
		  anim.Play("gormid");
		  roid=0;
	   }
	   else if (roid== 0)
	   {
		  anim.Play("goleft");
		  roid=-1;
	   }
	 }
	 else if (type==-2)
	 {
	   if (roid== -1)
	   {
		  anim.Play("golmid");
		  roid=0;
	   }
	   else if (roid== 0)
	   {
		  anim.Play("gor");
		  roid=1;
	   }
	 }
	 else if (type==5)
	 {
		 anim.Play("bonco");
		 transform.root.SendMessage("MissFinished");
	 }
	 else if (type==6)
	 {
       anim.Play("boget");
	   transform.root.SendMessage("HighSpeed");
	 }
	 else if (type==7)
	 {
		 MissionSucc();
	 }
	 else if (type==8)
	 {
       anim.Play("jumpi");
	 }
	}
	/// <summary>
	/// Only acts while scid is 1. It sets scid to 2 so repeat calls return early, and banks record
	/// and gold before choosing a result. Free play shows EndScreen with the raw infos and may
	/// raise the freedom level.
	/// </summary>
	public void TimeFailed ()
	{
		if (scid != 1) return;
		transform.parent.SendMessage("CloseDriver");
		scid = 2;
		Destroy (GetComponent("ContinueScreen"));
		AddWins ();
		if (missid>0) EndMissionMode ();
	    else
		{
		transform.gameObject.AddComponent("EndScreen");
		transform.SendMessage("SetStatics", infos);
		FreeWin();
	    transform.SendMessage("ShowSubwayBanner");
		}
		return;
	}
	/// <summary>
	/// Coroutine for a failed run. While the tuto pref is 0 it reloads scene 1 and stops. Otherwise
	/// only the first failure (scid 0) goes on: it waits half a second after requesting ads, then
	/// stores the stats and offers a continue.
	/// </summary>
	public IEnumerator GameFailed (int[] inf)
	{
		if (PlayerPrefs.GetInt("tuto")==0)
		{
		Application.LoadLevel(1);
		yield break;
		}
		// Sent even when a failure is already being handled, because the scid check comes after
		// it.
		transform.parent.SendMessage("SetStay");
		if (scid != 0) yield break;
		scid = 1;

		transform.SendMessage("DisplayAds");
		yield return new WaitForSeconds (0.5f);
		transform.parent.SendMessage("PassiveDriver");

		infos = inf;
        CdAfterWatchedFailed();
		yield break;
	}
	/// <summary>
	/// The inner if takes the first else. With countinue above 0 and missid above 0 the mission
	/// result ends the run; every other case adds ContinueScreen, advances the pizza count and
	/// clears the bars.
	/// </summary>
	public void CdAfterWatchedFailed ()
	{
	   int cnt;
	   cnt = PlayerPrefs.GetInt("countinue");
       if (cnt>0)
	   if (missid > 0) EndMissionMode ();
	   else{
		transform.gameObject.AddComponent("ContinueScreen");
		GoPizzaCount();
		CleanBar();
		}
       else
	   {
		transform.gameObject.AddComponent("ContinueScreen");
		GoPizzaCount();
		CleanBar();
		}
	}
	/// <summary>
	/// Needs infos set first. infos[0] replaces the record only when higher, while infos[1] is
	/// always added to gold. For example, record 500, gold 100 and infos {620, 30, ...} store 620
	/// and 130.
	/// </summary>
	public void AddWins ()
	{
		int val;
		val = PlayerPrefs.GetInt("record");
		if (infos[0] > val) PlayerPrefs.SetInt("record", infos[0]);
		val = PlayerPrefs.GetInt("gold");
		val += infos[1];
		PlayerPrefs.SetInt("gold", val);
	}
	/// <summary>
	/// Each call doubles the value sent with PizzaCount (1, 2, 4 ... 64), then keeps sending 64.
	/// gopizza is only changed here, so the sequence carries across continues for the life of this
	/// component.
	/// </summary>
	void GoPizzaCount()
	{
       if (gopizza==0)
	   {
        gopizza = 1;
		transform.SendMessage("PizzaCount",1);
       }
       else if (gopizza==1)
	   {
        gopizza = 2;
		transform.SendMessage("PizzaCount",2);
       }
       else if (gopizza==2)
	   {
        gopizza = 4;
		transform.SendMessage("PizzaCount",4);
       }
       else if (gopizza==4)
	   {
        gopizza = 8;
		transform.SendMessage("PizzaCount",8);
       }
       else if (gopizza==8)
	   {
        gopizza = 16;
		transform.SendMessage("PizzaCount",16);
       }
       else if (gopizza==16)
	   {
        gopizza = 32;
		transform.SendMessage("PizzaCount",32);
       }
       else if (gopizza==32)
	   {
        gopizza = 64;
		transform.SendMessage("PizzaCount",64);
       }
       else
	   {
        gopizza = 64;
		transform.SendMessage("PizzaCount",64);
       }
	}
	/// <summary>
	/// Continue after failure. It needs scid 1, recentres the lane, returns scid to 0, clears the
	/// road, removes ContinueScreen, and resets CharContoller.runtype and the static magnet flag
	/// before the parent resumes.
	/// </summary>
	public void Goon ()
	{
		if (scid != 1) return;
		anim.Play("wait");
		roid = 0;
		scid = 0;
		road.SendMessage("ClearRoad");
		Destroy (GetComponent("ContinueScreen"));
		CharContoller.runtype = 0;
		transform.parent.SendMessage("SetGoGo");
		isMagnet = 0;
		transform.SendMessage("CdGetAd");
		return;
	}
	/// <summary>
	/// Enters only from scid 0. In free play FreeLevel must run before PauseScreen is added,
	/// because SetStatics sends mms. Time.timeScale 0 freezes scaled time until Resumed sets it
	/// back to 1.
	/// </summary>
	public void GamePaused (int[] inf)
	{
		if (scid != 0) return;
		transform.parent.SendMessage("SetStay");
		scid = 1;
		infos = inf;
		if (missid > 0)
			PauseMissionMode ();
		else {
			FreeLevel();
			transform.gameObject.AddComponent("PauseScreen");			
			transform.SendMessage("SetStatics", mms);
		}

		PlaySos(1);
		CleanBar();
		Time.timeScale = 0;
		return;
	}
	public void Resumed ()
	{	
		if (scid != 1) return;
		Time.timeScale = 1;
		transform.parent.SendMessage("SetGoGo");

		scid = 0;
		// Uses the same missid test as GamePaused, so it removes the component that GamePaused
		// added.
		if (missid > 0) Destroy (GetComponent("MissionPause"));
		else Destroy (GetComponent("PauseScreen"));
		CharContoller.runtype = 0;
		return;
	}
	void PauseMissionMode ()
	{
		Missions ();
 	    transform.gameObject.AddComponent("MissionPause");

		transform.SendMessage("SetStatics", mms);
		
	}
	/// <summary>
	/// Removes RewardScreen if one was added. It records missid + 1 under mm, then shows
	/// MissionSuccess with the mission stats.
	/// </summary>
	void SetReward ()
	{
		Destroy (GetComponent("RewardScreen"));
	    Missions ();
		PlayerPrefs.SetInt("mm", missid+1);
	    transform.SendMessage("ShowSubwayBanner");
	    transform.gameObject.AddComponent("MissionSuccess");
		transform.SendMessage("SetStatics", mms);
	}
	/// <summary>
	/// Coroutine for mission success. After the ad request and a half-second wait it banks the
	/// stats and stops the driver. Missions 7, 15, 24, 30 and 40 show RewardScreen first; the rest
	/// go straight to SetReward.
	/// </summary>
	IEnumerator MissSucc (int[] inf)
	{
	    transform.SendMessage("DisplayAds");
		yield return new WaitForSeconds (0.5f);
		infos = inf;
		AddWins ();
		transform.parent.SendMessage("SetStay");
		transform.parent.SendMessage("CloseDriver");
		
	    // Read again from PlayerPrefs instead of the field cached in Start.
	    var mid = PlayerPrefs.GetInt("missid");
		if (mid==7 || mid==15 || mid==24 || mid==30 || mid==40) transform.gameObject.AddComponent("RewardScreen");
		else SetReward ();

		yield break;
	}
	/// <summary>
	/// Success needs progress mms[2] at least equal to target mms[1]. For mission 2, target 45 with
	/// infos[2] 50 writes mm = missid + 1 and shows MissionSuccess, while 44 shows MissionFailed.
	/// </summary>
	void EndMissionMode ()
	{
		Missions ();
		int wr = -1;
		if( mms[2]>=mms[1]) wr = 1;
		switch (wr) {
		case -1:			
			transform.gameObject.AddComponent("MissionFailed");
			transform.SendMessage("SetStatics", mms);
			break;
		case 1:
			PlayerPrefs.SetInt("mm", missid+1);
			transform.gameObject.AddComponent("MissionSuccess");
			transform.SendMessage("SetStatics", mms);
			break;
		default:
			transform.gameObject.AddComponent("MissionFailed");
			transform.SendMessage("SetStatics", mms);
			break;	
	}
	    transform.SendMessage("ShowSubwayBanner");

	}
	/// <summary>
	/// Fills mms from a table indexed by missid − 1. The table gives mms[0] and target mms[1];
	/// progress mms[2] comes from infos[2], and mms[3] and mms[4] copy infos[0] and infos[1].
	/// missid 1 gives {1, 190, infos[2], ...}. An index outside 0..39 leaves mms[0..2] unchanged.
	/// </summary>
	private void Missions ()
	{

		int wh = PlayerPrefs.GetInt("missid")-1;
		   switch(wh) {
       case 0:
        mms[0]=1;
        mms[1]=190;
        mms[2]=infos[2];
        break;
		   case 1:
        mms[0]=2;
        mms[1]=45;
        mms[2]=infos[2];
        break;
        case 2:
        mms[0]=3;
        mms[1]=3700;
        mms[2]=infos[2];
        break;
        case 3:
        mms[0]=4;
        mms[1]=10;
        mms[2]=infos[2];
        break;
        case 4:
        mms[0]=5;
        mms[1]=4;
        mms[2]=infos[2];
        break;
        case 5:
        mms[0]=6;
        mms[1]=13;
        mms[2]=infos[2];
        break;
        case 6:
        mms[0]=7;
        mms[1]=5;
        mms[2]=infos[2];
        break;
        case 7:
        mms[0]=8;
        mms[1]=1;
        mms[2]=infos[2];
        break;
        case 8:
        mms[0]=9;
        mms[1]=4;
        mms[2]=infos[2];
        break;
        case 9:
        mms[0]=1;
        mms[1]=750;
        mms[2]=infos[2];
        break;
        case 10:
        mms[0]=2;
        mms[1]=120;
        mms[2]=infos[2];
        break;
        case 11:
        mms[0]=3;
        mms[1]=8000;
        mms[2]=infos[2];
        break;
        case 12:
        mms[0]=4;
        mms[1]=25;
        mms[2]=infos[2];
        break;
        case 13:
        mms[0]=5;
        mms[1]=8;
        mms[2]=infos[2];
        break;
        case 14:
        mms[0]=6;
        mms[1]=25;
        mms[2]=infos[2];
        break;
        case 15:
        mms[0]=7;
        mms[1]=8;
        mms[2]=infos[2];
        break;
        case 16:
        mms[0]=8;
        mms[1]=2;
        mms[2]=infos[2];
        break;
        case 17:
        mms[0]=9;
        mms[1]=8;
        mms[2]=infos[2];
        break;
        case 18:
        mms[0]=1;
        mms[1]=2100;
        mms[2]=infos[2];
        break;
        case 19:
        mms[0]=2;
        mms[1]=180;
        mms[2]=infos[2];
        break;
        case 20:
        mms[0]=3;
        mms[1]=11000;
        mms[2]=infos[2];
        break;
        case 21:
        mms[0]=4;
        mms[1]=32;
        mms[2]=infos[2];
        break;
        case 22:
        mms[0]=5;
        mms[1]=11;
        mms[2]=infos[2];
        break;
        case 23:
        mms[0]=6;
        mms[1]=34;
        mms[2]=infos[2];
        break;
        case 24:
        mms[0]=7;
        mms[1]=12;
        mms[2]=infos[2];
        break;
        case 25:
        mms[0]=8;
        mms[1]=4;
        mms[2]=infos[2];
        break;
        case 26:
        mms[0]=9;
        mms[1]=13;
        mms[2]=infos[2];
        break;
        case 27:
        mms[0]=1;
        mms[1]=2800;
        mms[2]=infos[2];
        break;
        case 28:
        mms[0]=2;
        mms[1]=300;
        mms[2]=infos[2];
        break;
        case 29:
        mms[0]=3;
        mms[1]=27000;
        mms[2]=infos[2];
        break;
        case 30:
        mms[0]=2;
        mms[1]=320;
        mms[2]=infos[2];
        break;
        case 31:
        mms[0]=1;
        mms[1]=3200;
        mms[2]=infos[2];
        break;
        case 32:
        mms[0]=3;
        mms[1]=30000;
        mms[2]=infos[2];
        break;
        case 33:
        mms[0]=1;
        mms[1]=3500;
        mms[2]=infos[2];
        break;
        case 34:
        mms[0]=2;
        mms[1]=350;
        mms[2]=infos[2];
        break;
        case 35:
        mms[0]=3;
        mms[1]=34000;
        mms[2]=infos[2];
        break;
        case 36:
        mms[0]=1;
        mms[1]=3700;
        mms[2]=infos[2];
        break;
        case 37:
        mms[0]=3;
        mms[1]=38000;
        mms[2]=infos[2];
        break;
        case 38:
        mms[0]=2;
        mms[1]=390;
        mms[2]=infos[2];
        break;
        case 39:
        mms[0]=3;
        mms[1]=41000;
        mms[2]=infos[2];
        break;
		}
		
		mms[3]=infos[0];
        mms[4]=infos[1];

	}
	/// <summary>
	/// Plays missuc, spawns the confet prefab from Resources as a child at local origin with zero
	/// rotation, then sends MissFinished to the root.
	/// </summary>
	public void MissionSucc ()
	{
		CleanBar();
		anim.Play("missuc");
		
		GameObject congratz;
        congratz = (GameObject)Instantiate(Resources.Load("objects/confet"));
		congratz.transform.parent=transform;
        congratz.transform.localPosition = new Vector3(0,0,0);
		congratz.transform.localRotation = Quaternion.identity;
		Quaternion rot = congratz.transform.localRotation;
		rot.eulerAngles = new Vector3(0, 0, 0);
		congratz.transform.localRotation = rot;
		transform.root.SendMessage("MissFinished");
	}
	/// <summary>
	/// Pairs each result with its goal for freedom level fid (0 is treated as 1): [0] infos[0] vs
	/// [1], [2] infos[1] vs [3], [4] infos[2] vs [5]. Level 1 needs 7000, 350 and 1; from level 10
	/// slot 5 needs 2. Levels past 32 leave the goals at 0.
	/// </summary>
	private void FreeLevel ()
	{

		int fid = PlayerPrefs.GetInt("freedom");
		if (fid == 0) fid=1;
        // Replaces the five-slot array from the constructor with six slots, since slot 5 holds the
        // third goal.
        mms = new int[6];
        mms[0]=infos[0];
        mms[2]=infos[1];
        mms[4]=infos[2];
		switch (fid) {
		case 1:
			mms[1]=7000;
			mms[3]=350;
			mms[5]=1;
			break;
	     case 2:
	        mms[1]=15000;
	        mms[3]=370;
	        mms[5]=1;
	        break;
        case 3:
	        mms[1]=21000;
	        mms[3]=470;
	        mms[5]=1;
	        break;
		 case 4:
	        mms[1]=26000;
	        mms[3]=560;
	        mms[5]=1;
	        break;
		 case 5:
	        mms[1]=32000;
	        mms[3]=610;
	        mms[5]=1;
	        break;
		 case 6:
	        mms[1]=42000;
	        mms[3]=660;
	        mms[5]=1;
	        break;
		 case 7:
	        mms[1]=47000;
	        mms[3]=710;
	        mms[5]=1;
	        break;
		 case 8:
	        mms[1]=51000;
	        mms[3]=710;
	        mms[5]=1;
	        break;
		 case 9:
	        mms[1]=59000;
	        mms[3]=630;
	        mms[5]=1;
	        break;
		 case 10:
	        mms[1]=66000;
	        mms[3]=830;
	        mms[5]=2;
	        break;
		 case 11:
	        mms[1]=73000;
	        mms[3]=740;
	        mms[5]=2;
	        break;
		 case 12:
	        mms[1]=84000;
	        mms[3]=750;
	        mms[5]=2;
	        break;
		 case 13:
	        mms[1]=97000;
	        mms[3]=850;
	        mms[5]=2;
	        break;
		 case 14:
	        mms[1]=105000;
	        mms[3]=810;
	        mms[5]=2;
	        break;
		 case 15:
	        mms[1]=111000;
	        mms[3]=910;
	        mms[5]=2;
	        break;
		 case 16:
	        mms[1]=123000;
	        mms[3]=710;
	        mms[5]=2;
	        break;
		 case 17:
	        mms[1]=135000;
	        mms[3]=880;
	        mms[5]=2;
	        break;
		 case 18:
	        mms[1]=147000;
	        mms[3]=1080;
	        mms[5]=2;
	        break;
		 case 19:
	        mms[1]=166000;
	        mms[3]=1090;
	        mms[5]=2;
	        break;
		 case 20:
	        mms[1]=192000;
	        mms[3]=1190;
	        mms[5]=2;
	        break;
		 case 21:
	        mms[1]=224000;
	        mms[3]=1070;
	        mms[5]=2;
	        break;
		 case 22:
	        mms[1]=245000;
	        mms[3]=1000;
	        mms[5]=2;
	        break;
		 case 23:
	        mms[1]=275000;
	        mms[3]=1100;
	        mms[5]=2;
	        break;
		 case 24:
	        mms[1]=370000;
	        mms[3]=1300;
	        mms[5]=2;
	        break;
		 case 25:
	        mms[1]=410000;
	        mms[3]=1110;
	        mms[5]=2;
	        break;
		 case 26:
	        mms[1]=480000;
	        mms[3]=1180;
	        mms[5]=2;
	        break;
		 case 27:
	        mms[1]=559000;
	        mms[3]=990;
	        mms[5]=2;
	        break;
		 case 28:
	        mms[1]=609000;
	        mms[3]=1490;
	        mms[5]=2;
	        break;
		 case 29:
	        mms[1]=770000;
	        mms[3]=1880;
	        mms[5]=2;
	        break;
		 case 30:
	        mms[1]=810000;
	        mms[3]=1380;
	        mms[5]=2;
	        break;
		 case 31:
	        mms[1]=850000;
	        mms[3]=1770;
	        mms[5]=2;
	        break;
		 case 32:
	        mms[1]=930000;
	        mms[3]=1620;
	        mms[5]=2;
	        break;
		}
	}
	/// <summary>
	/// Raises freedom by one only when all three results meet their goals. For example, level 1
	/// with infos {7200, 400, 1} passes 7200 ≥ 7000, 400 ≥ 350 and 1 ≥ 1, and stores 2. Past level
	/// 32 the goals are 0, so non-negative results always advance.
	/// </summary>
	private void FreeWin ()
	{
		FreeLevel ();

		int fid = PlayerPrefs.GetInt("freedom");
		if (fid == 0) fid=1;
		if(mms[0]>=mms[1] && mms[2]>=mms[3] && mms[4]>=mms[5])
		{
			fid+=1;
			PlayerPrefs.SetInt("freedom", fid);
		}
	  return;
	}
	/// <summary>
	/// Case 4 swaps beso's clip to the count sound before playing, and the swap persists, so a
	/// later case 2 plays that clip too.
	/// </summary>
	public void PlaySos (int sope)
	{

		switch (sope) {
		case 1:
			btnso.Play();
			break;
		case 2:
			beso.Play();
			break;
		case 3:
			btnso.Play();
			beso.Play();
			break;
		case 4:
			beso.audio.clip = Resources.Load("Sounds/count") as AudioClip;
			beso.Play ();
			break;
		}

	}
	/// <summary>
	/// Starts power-up bar typ 1..5 at most once. If its flag is already 1 it sends EnergyFull
	/// instead of adding a second Bare component. bocnt counts active bars, and a new bar receives
	/// SetVer with the number already active.
	/// </summary>
	public void DrawBar (int typ)
	{
		switch (typ) {
		case 1:
			if (isMagnet==1) transform.SendMessage("EnergyFull");
			else 
			{isMagnet=1;
			transform.gameObject.AddComponent("Bare1");
			// bocnt++ belongs to the else block whatever SetVer does, so the first bar sends no
			// SetVer and leaves bocnt at 1.
			if (bocnt>0)transform.SendMessage("SetVer", bocnt);
				bocnt++;
			}
			break;
		case 2:
			if (isshi==1) transform.SendMessage("EnergyFull");
			else
			{isshi=1;
			transform.gameObject.AddComponent("Bare2");
			if (bocnt>0)transform.SendMessage("SetVer", bocnt);
				bocnt++;
			}
			break;
		case 3:
			if (istim==1) transform.SendMessage("EnergyFull");
			else			
			{istim=1;
			transform.gameObject.AddComponent("Bare3");
			if (bocnt>0)transform.SendMessage("SetVer", bocnt);
				bocnt++;
			}
			break;
		case 4:
			if (isgx2==1) transform.SendMessage("EnergyFull");
			else
			{isgx2=1;
			transform.gameObject.AddComponent("Bare4");
			if (bocnt>0)transform.SendMessage("SetVer", bocnt);
				bocnt++;
			}
			break;
		case 5:
			if (issx2==1) transform.SendMessage("EnergyFull");
			else
			{issx2=1;
			transform.gameObject.AddComponent("Bare5");
			if (bocnt>0)transform.SendMessage("SetVer", bocnt);
				bocnt++;
			}
			break;
		}
	}
	/// <summary>
	/// Undoes DrawBar: it decrements the count, clears the flag so the same bar can start again,
	/// and sends VerDown.
	/// </summary>
	public void FiniBar (int typ)
	{
		bocnt--;
		switch (typ) {
		case 1:
			isMagnet=0;
			break;
		case 2:
			isshi=0;
			break;
		case 3:
			istim=0;
			break;
		case 4:
			isgx2=0;
			break;
		case 5:
			issx2=0;
			break;
		}
		transform.SendMessage("VerDown");
	}
	/// <summary>
	/// ByDest is sent only while at least one bar is counted.
	/// </summary>
	void CleanBar ()
	{
	if (bocnt>0)transform.SendMessage("ByDest");
	}
	/// <summary>
	/// Needs a non-empty stored word, because Substring(1, Length − 1) needs at least one
	/// character. It drops the first character, counts one more in useword, and shows ShowWord
	/// again.
	/// </summary>
	void WordTaked ()
	{
		string word = PlayerPrefs.GetString("word");
		word = word.Substring(1, word.Length-1);
		PlayerPrefs.SetString("word", word);
	    int nwrd = PlayerPrefs.GetInt("useword");
		nwrd += 1;
		PlayerPrefs.SetInt("useword", nwrd);
	    transform.gameObject.AddComponent("ShowWord");
	}
	void UnShowWords ()
	{
		Destroy (GetComponent("ShowWord"));
	}
	void ShowWords ()
	{
		string word = PlayerPrefs.GetString("word");
		// An empty stored word shows nothing.
		if (word.Equals(string.Empty) || word.Length <=0 ) return;
	    transform.gameObject.AddComponent("ShowWord");
	}
	/// <summary>
	/// Replaces the word display with WordGift; NoGift later removes WordGift.
	/// </summary>
	void ShowWordGift ()
	{
		Destroy (GetComponent("ShowWord"));
	    transform.gameObject.AddComponent("WordGift");
	}
	void NoGift ()
	{
		Destroy (GetComponent("WordGift"));
	}
	/// <summary>
	/// Adds one to the persisted pizza count.
	/// </summary>
	public void AddHeeyPizza ()
	{
		int gl;
		gl = PlayerPrefs.GetInt("pizza");
		gl += 1;
		PlayerPrefs.SetInt("pizza", gl);
	}


  // Use this for initialization
  public CameraController() {
    // Allocates five slots so Missions can write mms before FreeLevel ever runs.
    mms = new int[5];
  }
  public Transform road;
  
  public AudioSource btnso;
  
  public AudioSource beso;
  
  private int ratecount;
  
  /// <summary>
  /// 1 moves the camera forward, -1 back, 0 leaves it still.
  /// </summary>
  private int isjump;
  
  /// <summary>
  /// Static, so every instance and any outside reader share one magnet flag.
  /// </summary>
  [System.NonSerialized]
  public static int isMagnet;
  
  private int missid;
  
  private int jmpcnt;
  
  /// <summary>
  /// Transition gate: 0 open, 1 paused or awaiting continue, 2 ended.
  /// </summary>
  private int scid;
  
  /// <summary>
  /// Current lane, one of -1, 0 or 1, stepped by SetCmState.
  /// </summary>
  private int roid;
  
  private Animator anim;
  
  /// <summary>
  /// Run results: [0] feeds the record, [1] feeds gold, and [2] is mission progress.
  /// </summary>
  private int[] infos;
  
  private int gopizza;
  
  private int[] mms;
  
  /// <summary>
  /// Number of active power-up bars, raised in DrawBar and lowered in FiniBar.
  /// </summary>
  private int bocnt;
  
  private int isshi;
  
  private int issx2;
  
  private int isgx2;
  
  private int istim;
}
