/*
 * Applies and stores the player's options: graphics quality, sound mute, target lock, VR camera
 * height and language. It also opens the option panel or the pause screen. Start loads the saved
 * values from ObscuredPrefs into the static Common fields through Option_Save. It then calls the
 * matching setter and checks the matching UIToggle for each option. The quality, sound,
 * target-lock and camera setters write their value to ObscuredPrefs first and then call
 * Option_Save, so Common matches what was stored. checkOnce is 0 while Start runs, which keeps
 * those setters from playing the click sound during the restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;


public class Option : MonoBehaviour
{
	public string Language;
	
	public GameObject OptionPanel;
	public GameObject blackFade;
	
	public GameObject Button_QualityHigh;
	public GameObject Button_QualityNormal;
	public GameObject Button_QualityLow;
	public GameObject Button_SoundOn;
	public GameObject Button_SoundOff;
	public GameObject Button_TargetLockOn;
	public GameObject Button_TargetLockOff;
	
	public GameObject Button_SoundOn_Pad;
	public GameObject Button_SoundOff_Pad;
	public GameObject Button_TargetLockOn_Pad;
	public GameObject Button_TargetLockOff_Pad;
	
	public GameObject Button_CameraLow_VR;
	public GameObject Button_CameraHigh_VR;
	
	public UI_MainMenu UI;
	public UI_Controller UI_Battle;
	public Player_Controller player;
	
	int height;
	int width;

	public bool mainMenu;
	public bool title;
	
	public GameObject cameraPosition;
	public GameObject uiPosition;
	
	/// <summary>
	/// Incremented once at the end of Start. While it is 0 the setters skip their page sound, so
	/// only later calls from the toggles are audible.
	/// </summary>
	int checkOnce;
	/// <summary>
	/// Flipped by OptionPopUp in VR or controller mode to decide whether the next call shows or
	/// hides gamePause.
	/// </summary>
	bool isPause;
	
	public GameObject gamePause;
	public GameObject fakeButton;

	/// <summary>
	/// Set by the first run of NextScene or GameQuit and never cleared here, so any later run of
	/// either coroutine does nothing.
	/// </summary>
	bool buttonTwice;
	
	void Start()
	{
		if(GameObject.FindWithTag("Player")!=null)
		{
			player=GameObject.FindWithTag("Player").GetComponent<Player_Controller>();
		}
		
		// Captures the native screen size only once (screenSizeGet counter) and only outside VR.
		// The quality setters always divide this stored size and not the current one, so 1920x1080
		// set to Normal twice still gives 960x540 and not 480x270.
		if(Common.screenSizeGet==0 && Common.Option_VR==0)
		{
			Common.screenSizeHeight=Screen.height;
			Common.screenSizeWidth=Screen.width;
			
			Common.screenSizeGet+=1;
		}
		
		// Must run before the branches below, which read Common. A key that was never stored reads
		// as 0 and selects the low/off branch.
		Option_Save();
		
		// Each branch re-applies the saved value and checks its toggle so the UI matches. A value
		// outside 0–2 matches no branch and leaves quality and resolution as they are.
		if(Common.Option_Quality==2)
		{
			QulityHigh();
			if(Button_QualityHigh!=null)
				Button_QualityHigh.GetComponent<UIToggle>().value=true;
		}
		if(Common.Option_Quality==1)
		{
			QulityNormal();
			if(Button_QualityNormal!=null)
				Button_QualityNormal.GetComponent<UIToggle>().value=true;
		}
		if(Common.Option_Quality==0)
		{
			QulityLow();
			if(Button_QualityLow!=null)
				Button_QualityLow.GetComponent<UIToggle>().value=true;
		}

		// The pad toggle is only updated when the main toggle exists.
		if(Common.Option_TargetLock==1)
		{
			TargetLockOn();
			if(Button_TargetLockOn!=null)
			{
				Button_TargetLockOn.GetComponent<UIToggle>().value=true;
				
				if(Button_TargetLockOn_Pad!=null)
					Button_TargetLockOn_Pad.GetComponent<UIToggle>().value=true;
			}
		}
		if(Common.Option_TargetLock==0)
		{
			TargetLockOff();
			if(Button_TargetLockOff!=null)
			{
				Button_TargetLockOff.GetComponent<UIToggle>().value=true;
				
				if(Button_TargetLockOff_Pad!=null)
					Button_TargetLockOff_Pad.GetComponent<UIToggle>().value=true;
			}
		}
		
		if(Common.Option_CameraPosition==0)
		{
			if(cameraPosition!=null)
			{
				cameraPosition_Low ();
			}
			if(Button_CameraLow_VR!=null)
				Button_CameraLow_VR.GetComponent<UIToggle>().value=true;
		}
		if(Common.Option_CameraPosition==1)
		{
			if(cameraPosition!=null)
			{
				cameraPosition_High ();
			}
			if(Button_CameraHigh_VR!=null)
				Button_CameraHigh_VR.GetComponent<UIToggle>().value=true;
		}
		
		if(Common.Option_Sound==1)
		{
			SoundOn();
			if(Button_SoundOn!=null)
			{
				Button_SoundOn.GetComponent<UIToggle>().value=true;
				
				if(Button_SoundOn_Pad!=null)
					Button_SoundOn_Pad.GetComponent<UIToggle>().value=true;
			}
		}
		if(Common.Option_Sound==0)
		{
			SoundOff();
			if(Button_SoundOff!=null)
			{
				Button_SoundOff.GetComponent<UIToggle>().value=true;
				
				if(Button_SoundOff_Pad!=null)
					Button_SoundOff_Pad.GetComponent<UIToggle>().value=true;
			}
		}
		
		// From now on the setters play the page sound when called.
		checkOnce++;
	}
	
	/// <summary>
	/// Stores camera position 0 and, when the camera rig is assigned, resets it to its local
	/// origin. It also places the UI panel 0.21 forward at scale 0.05. uiPosition must be assigned
	/// whenever cameraPosition is.
	/// </summary>
	public void cameraPosition_Low()
	{
		if(checkOnce>0)
		{
			
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		
		}
		
		ObscuredPrefs.SetInt("Option_CameraPosition", 0);
		
		if(cameraPosition!=null)
		{
			cameraPosition.transform.localPosition=new Vector3(0,0,0);
			uiPosition.transform.localPosition=new Vector3(0,-0.1045f,0.21f);
			uiPosition.transform.localScale=new Vector3(0.05f,0.05f,0.05f);
		}
		
		Option_Save();
	}
	
	public void cameraPosition_High()
	{
		if(checkOnce>0)
		{
			if(Common.Option_3DSound==1)
			{
				if(mainMenu)
					MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
				else
					MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			}
			else
				MasterAudio.PlaySoundAndForget("UI_Page");
		}
		
		ObscuredPrefs.SetInt("Option_CameraPosition", 1);
		
		if(cameraPosition!=null)
		{
			
			// The high setting moves the rig 0.14 down and 0.26 forward. It brings the UI closer
			// (0.13 forward) and shrinks it to 0.04.
			cameraPosition.transform.localPosition=new Vector3(0,-0.14f,0.26f);
			uiPosition.transform.localPosition=new Vector3(0,-0.05f,0.13f);
			uiPosition.transform.localScale=new Vector3(0.04f,0.04f,0.04f);
		}
		
		Option_Save();
	}
	
	/// <summary>
	/// Loads the saved language code into Common and maps it to a Localization name. A code outside
	/// 0–4 leaves the current language unchanged.
	/// </summary>
	public void LanguageSetting()
	{
		Common.Option_Language=ObscuredPrefs.GetInt("Option_Language");
		
		if(Common.Option_Language==0)
		{
			Localization.language = "Korea";
			if(GameObject.Find("CameraOrbitPoint")!=null)
			{
			}
		}
		if(Common.Option_Language==1)
		{
			Localization.language = "English";
			if(GameObject.Find("CameraOrbitPoint")!=null)
			{
			}
		}
		if(Common.Option_Language==2)
		{
			Localization.language = "Japanese";
			if(GameObject.Find("CameraOrbitPoint")!=null)
			{
			}
		}
		if(Common.Option_Language==3)
			Localization.language = "French";
		if(Common.Option_Language==4)
			Localization.language = "German";
	}
	/// <summary>
	/// Cycles the language one step and wraps after 4: code 4 becomes 5 and is reset to 0 (Korea).
	/// It then stores the code and refreshes the episode name on the object named "Title", which
	/// must exist in the scene.
	/// </summary>
	public void ChangeLanguage()
	{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Select", player.transform);
			else if(title)
				MasterAudio.PlaySound3DAndForget("UI_Select", transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Select", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Select");
		
		// The increment and wrap happen before the mapping, so the checks below see the new code.
		Common.Option_Language++;
		
		if(Common.Option_Language>=5)
			Common.Option_Language=0;
            
		if(Common.Option_Language==0)
		{
			Localization.language = "Korea";
			ObscuredPrefs.SetInt("Option_Language", 0);
		}
		if(Common.Option_Language==1)
		{
			Localization.language = "English";
			ObscuredPrefs.SetInt("Option_Language", 1);
		}
		if(Common.Option_Language==2)
		{
			Localization.language = "Japanese";
			ObscuredPrefs.SetInt("Option_Language", 2);
		}
		if(Common.Option_Language==3)
		{
			Localization.language = "French";
			ObscuredPrefs.SetInt("Option_Language", 3);
		}
		if(Common.Option_Language==4)
		{
			Localization.language = "German";
			ObscuredPrefs.SetInt("Option_Language", 4);
			
		}
		
		GameObject.Find("Title").GetComponent<UI_Title>().ChangeEpisodeName();
	}
	/// <summary>
	/// ChangeKor and the four methods after it set one fixed language and code (0 to 4). When
	/// CameraOrbitPoint exists they call UI.LoadStat, so UI must be assigned in that scene.
	/// </summary>
	public void ChangeKor()
	{
		Localization.language = "Korea";
		if(GameObject.Find("CameraOrbitPoint")!=null)
		{
			UI.LoadStat();
		}

		Common.Option_Language=0;
		ObscuredPrefs.SetInt("Option_Language", 0);
	}
	
	public void ChangeEng()
	{
		Localization.language = "English";
		if(GameObject.Find("CameraOrbitPoint")!=null)
		{
			UI.LoadStat();
		}

		Common.Option_Language=1;
		ObscuredPrefs.SetInt("Option_Language", 1);
	}
	
	public void ChangeJap()
	{
		Localization.language = "Japanese";
		if(GameObject.Find("CameraOrbitPoint")!=null)
		{
			UI.LoadStat();
		}

		Common.Option_Language=2;
		ObscuredPrefs.SetInt("Option_Language", 2);
	}
	
	public void ChangeFrench()
	{
		Localization.language = "French";
		if(GameObject.Find("CameraOrbitPoint")!=null)
		{
			UI.LoadStat();
		}
		

		Common.Option_Language=3;
		ObscuredPrefs.SetInt("Option_Language", 3);
	}
	
	public void ChangeGerman()
	{
		Localization.language = "German";
		if(GameObject.Find("CameraOrbitPoint")!=null)
		{
			UI.LoadStat();
		}

		Common.Option_Language=4;
		ObscuredPrefs.SetInt("Option_Language", 4);
	}
	
	/// <summary>
	/// Common.buttonTwice blocks this entirely, and it only acts during game progress or on the
	/// main menu. In touch mode (not VR, controller type 0) it opens the option panel. In the other
	/// modes it toggles a pause screen instead.
	/// </summary>
	public void OptionPopUp()
	{
		if(!Common.buttonTwice)
		{
			if(Common.GameProgress==true || Common.GameProgressPlayer==true || mainMenu)
			{
			if(Common.Option_3DSound==1)
			{
				if(mainMenu)
					MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
				else
					MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			}
			else
				MasterAudio.PlaySoundAndForget("UI_Page");
			
			if(Common.Option_VR==0 && Common.Option_ControllerType==0)
			{		
				OptionPanel.SetActive(true);
				blackFade.SetActive(true);
				
				// A PoolBoss object marks a battle scene. There, time is frozen; elsewhere the
				// camera area is hidden. Button_ClosePopUp undoes whichever of the two was done.
				if (GameObject.Find ("PoolBoss") != null) 
				{
					Time.timeScale = 0;
					Common.GamePause=true;
				}
				else
					UI.cameraArea.SetActive(false);
			}
			else
			{
				// In battle, pausing stops time with timeScale. In menus it only sets GamePause
				// and dontControlPad, and only when UI.buttonOnCheck is true.
				if(Common.GameProgress || Common.GameProgressPlayer)
				{
					if(!isPause)
					{
						fakeButton.SetActive(false);
						gamePause.SetActive(true);
						
						isPause=true;
						Time.timeScale = 0;
						Common.GamePause=true;
					}
					else
					{
						gamePause.SetActive(false);
						fakeButton.SetActive(true);
						
						isPause=false;
						Time.timeScale = 1;
						Common.GamePause=false;
					}
				}
				else
				{
					// Closes every sub-menu and clears alreadyPopMenu before toggling, so no popup
					// stays open under the pause screen.
					if(UI.buttonOnCheck)
					{
						UI.stagePopMenu.SetActive(false);
						UI.challengePopMenu.SetActive(false);
						UI.upgradePopMenu.SetActive(false);
						UI.armorPopMenu.SetActive(false);
						UI.shopPopMenu.SetActive(false);
						UI.secretDocumentPopMenu.SetActive(false);
						UI.fanartPopMenu.SetActive(false);
						UI.missionPopMenu.SetActive(false);
						UI.staffPopMenu.SetActive(false);
						UI.characterChangePanel.SetActive(false);
						UI.alreadyPopMenu=false;
						
						if(!isPause)
						{
							UI.menuButton.SetActive(false);
							gamePause.SetActive(true);
							
							isPause=true;
							Common.GamePause=true;
							Common.dontControlPad=true;
						}
						else
						{
							gamePause.SetActive(false);
							UI.menuButton.SetActive(true);
							
							isPause=false;
							Common.GamePause=false;
							Common.dontControlPad=false;
						}
					}
				}
			}
			}
		}
	}
	
	/// <summary>
	/// Only reads: copies four stored values into Common. Callers must write ObscuredPrefs first
	/// and then call this.
	/// </summary>
	void Option_Save()
	{
		Common.Option_Quality=ObscuredPrefs.GetInt("Option_Quality");
		Common.Option_Sound=ObscuredPrefs.GetInt("Option_Sound");
		Common.Option_TargetLock=ObscuredPrefs.GetInt("Option_TargetLock");
		Common.Option_CameraPosition=ObscuredPrefs.GetInt("Option_CameraPosition");
	}
	
	/// <summary>
	/// Unmutes all MasterAudio output and stores 1. SoundOff mirrors this with mute and 0.
	/// </summary>
	public void SoundOn()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		MasterAudio.UnmuteEverything();
		ObscuredPrefs.SetInt("Option_Sound", 1);
		
		Option_Save();
	}
	
	public void SoundOff()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		MasterAudio.MuteEverything();
		ObscuredPrefs.SetInt("Option_Sound", 0);
		
		Option_Save();
	}

	/// <summary>
	/// Stores 1. The player is only told directly in a battle scene (PoolBoss present); other
	/// scenes only keep the stored value. TargetLockOff mirrors this with 0.
	/// </summary>
	public void TargetLockOn()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		
		ObscuredPrefs.SetInt("Option_TargetLock", 1);
		
		Option_Save();
		
		if (GameObject.Find ("PoolBoss") != null)
		{
			player.TargetLockOn();
		}
	}
	
	public void TargetLockOff()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		
		ObscuredPrefs.SetInt("Option_TargetLock", 0);
		
		Option_Save();
	
		if (GameObject.Find ("PoolBoss") != null)
		{
			player.TargetLockOff();
		}
	}
	
	/// <summary>
	/// In touch mode it restores the captured native resolution in fullscreen. Then it sets quality
	/// level 2, stores 2 and has whichever UI script is assigned refresh through OptionHigh.
	/// </summary>
	public void QulityHigh()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		
		if(Common.Option_VR==0 && Common.Option_ControllerType==0)
		{
			Screen.SetResolution(Common.screenSizeWidth,Common.screenSizeHeight, true);
		}
		
		QualitySettings.SetQualityLevel(2, true);
		
		ObscuredPrefs.SetInt("Option_Quality", 2);
		
		Option_Save();
		
		if(UI!=null)
			UI.OptionHigh();
		else if(UI_Battle!=null)
			UI_Battle.OptionHigh();
	}
	
	public void QulityNormal()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		
		// Halves the resolution only for screens taller than 800. For example, 1920x1080 becomes
		// 960x540, while 1280x720 stays 1280x720.
		if(Common.Option_VR==0 && Common.Option_ControllerType==0)
		{
			if(Common.screenSizeHeight>800)
				Screen.SetResolution(Common.screenSizeWidth/2,Common.screenSizeHeight/2, true);
			else
				Screen.SetResolution(Common.screenSizeWidth,Common.screenSizeHeight, true);
		}
		
		QualitySettings.SetQualityLevel(1, true);
		
		ObscuredPrefs.SetInt("Option_Quality", 1);
		
		Option_Save();
		
		if(UI!=null)
			UI.OptionHigh();
		else if(UI_Battle!=null)
			UI_Battle.OptionHigh();
	}
	
	public void QulityLow()
	{
		if(checkOnce>0)
		{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		}
		
		// This resolution change is not limited to touch mode. Integer division gives 480x270 for
		// 1920x1080 (quarter) and 640x360 for 1280x720 (half).
		if(Common.screenSizeHeight>800)
			Screen.SetResolution(Common.screenSizeWidth/4,Common.screenSizeHeight/4, true);
		else
			Screen.SetResolution(Common.screenSizeWidth/2,Common.screenSizeHeight/2, true);
			
		QualitySettings.SetQualityLevel(0, true);
		
		ObscuredPrefs.SetInt("Option_Quality", 0);
		
		Option_Save();
		
		if(UI!=null)
			UI.OptionHigh();
		else if(UI_Battle!=null)
			UI_Battle.OptionHigh();
	}
	
	/// <summary>
	/// Plays the panel and fade tweens in reverse and deactivates them 0.5 s later through
	/// ClosePopUpPanel. The delay lets the closing animation finish first.
	/// </summary>
	public void Button_ClosePopUp()
	{
		if(Common.Option_3DSound==1)
		{
			if(mainMenu)
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
			else
				MasterAudio.PlaySound3DAndForget("UI_Page", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Page");
		
		// Invoke uses scaled time, and timeScale is set back to 1 below, so the delay also ends in
		// battle scenes.
		Invoke("ClosePopUpPanel",0.5f);
		
		blackFade.GetComponent<TweenAlpha>().PlayReverse();
		OptionPanel.GetComponent<TweenPosition>().PlayReverse();
		OptionPanel.GetComponent<TweenAlpha>().PlayReverse();
		
		if(GameObject.Find("PoolBoss")!=null)
		{
			Time.timeScale = 1;
			Common.GamePause=false;
		}
		else
			UI.cameraArea.SetActive(true);
	}
	
	/// <summary>
	/// Unlike the other sounds here, the 3D branch always uses player.transform, so player must
	/// exist whenever 3D sound is on.
	/// </summary>
	public void MenuSelectSound()
	{
		if(Common.Option_3DSound==1)
		{
			MasterAudio.PlaySound3DAndForget("UI_Select", player.transform);
		}
		else
			MasterAudio.PlaySoundAndForget("UI_Select");
	}
	
	/// <summary>
	/// Hides both objects and then sets their tweens playing forward again. Without this, the next
	/// OptionPopUp would start from the reversed state.
	/// </summary>
	public void ClosePopUpPanel()
	{
		blackFade.SetActive(false);
		OptionPanel.SetActive(false);
		
		blackFade.GetComponent<TweenAlpha>().PlayForward();
		OptionPanel.GetComponent<TweenAlpha>().PlayForward();
		OptionPanel.GetComponent<TweenPosition>().PlayForward();
	}
	
	/// <summary>
	/// When a Loading object exists it waits 1 s first, then loads the scene asynchronously and
	/// polls every frame. Progress is logged as a fraction rounded to a whole percent: 0.456 gives
	/// 46 and logs 0.46.
	/// </summary>
	IEnumerator NextScene(string sceneName)
	{
		if(!buttonTwice)
		{
			
			buttonTwice=true;
			
			if(GameObject.Find("Loading")!=null)
				yield return new WaitForSeconds(1f);
			
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
			
			while (!async.isDone)
			{
				float p=async.progress * 100f;
				float pRounded=Mathf.RoundToInt(p);
				
				Debug.Log(pRounded*.01f);
				yield return true;
			}
		}
	}
	
	/// <summary>
	/// Starts the coroutine by name through StartCoroutine.
	/// </summary>
	public void Mode_GameQuit()
	{
		StartCoroutine("GameQuit");
	}
	
	/// <summary>
	/// Swaps the load indicators on whichever UI matches the scene, then quits after 0.3 s.
	/// </summary>
	IEnumerator GameQuit()
	{
		if(!buttonTwice)
		{
			buttonTwice=true;

			if(mainMenu)
			{
				UI.loadOn.SetActive(false);
				UI.loadOff.SetActive(true);
			}
			else
			{
				UI_Battle.loadOn.SetActive(false);
				UI_Battle.loadOff.SetActive(true);
			}

			// WaitForSeconds counts scaled time, so with timeScale 0 the wait below would never
			// end and the game would not quit.
			if(Time.timeScale==0)
			{
				Time.timeScale=1;
			}
			yield return new WaitForSeconds(0.3f);
			Application.Quit ();
		}
	}
}
