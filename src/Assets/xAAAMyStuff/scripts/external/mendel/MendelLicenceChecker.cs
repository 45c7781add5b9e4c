/*
 * Runs a callback only after a platform license check passes. Windows players, Amazon builds and
 * the static hackLicense flag run the callback at once. iOS uses Unity's genuine check. Other
 * platforms ask the CheckLVLButton for a license response code and poll for it each frame for up
 * to 30 seconds. On success the optional uiPart is hidden and the callback runs. On failure,
 * localized text is shown and the checker's received state is cleared.
 */
using TalvaTix.Utilities;
using UnityEngine;
using System.Collections;
using System;

public class MendelLicenseChecker : MonoBehaviour {
  

  /// <summary>
  /// Codes compared against the parsed response. Any number other than -1 counts as valid unless it
  /// is one of the listed failure codes. For example, 0 passes, and 0x101 (257) fails and sets
  /// showNoConn.
  /// </summary>
  enum GoogleLicenseResultCode { // http://developer.android.com/guide/google/play/licensing/adding-licensing.html#policy_response
      LICENSED = 0x0,
      NOT_LICENSED = 0x1,
      ERROR_NOT_MARKET_MANAGED = 0x3, //https://developer.android.com/reference/com/android/vending/licensing/Policy.html#LICENSED_OLD_KEY
      ERROR_SERVER_FAILURE = 0x4,
      ERROR_CONTACTING_SERVER = 0x101,
      ERROR_INVALID_PACKAGE_NAME = 0x102,
      ERROR_NON_MATCHING_UID = 0x103
  }
/// <summary>
/// Awake assigns this, so the last checker to wake is the one stored.
/// </summary>
public static MendelLicenseChecker instance = null;
  public MendelLicenseCheckUI uiPart;
  public CheckLVLButton lvlChecker;

  bool licenseAlreadySucceeded;

    private void Awake()
    {
        instance = this;
    }

    public void CheckLicenseAndDoShitOnSuccess( Action toDoForNonPegLegs ) {
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            GlobalGameSettings.Resource.isAmazonBuild ||
            hackLicense) {
            Debug.Log( "MendelLicenseChecker - on IOS or non-google android build, insta validate" );
            toDoForNonPegLegs();
            return;
        }

        StartCoroutine(RunningCheck( toDoForNonPegLegs ));
  }

    public static bool hackLicense;
    IEnumerator RunningCheck(Action toDoForNonPegLegs) {
        Debug.Log("MendelLicenseChecker.RunningCheck");


        bool isIos = Application.platform == RuntimePlatform.IPhonePlayer;

        if(uiPart) {
            uiPart.SetVisible();
            uiPart.SetText(string.Empty);
        }
        bool isValid = false;
        bool showNoConn = false;
        string textToShow = "NOTSET";
        if(!isIos) {

            
            bool couldParseAsNumber = false;
            // Starts at INVALIDCODE, so -1 appears in the detailed text when polling is skipped.
            int resultInt = INVALIDCODE;
            
            GoogleLicenseResultCode resultAsEnum = (GoogleLicenseResultCode)resultInt;


            if(!licenseAlreadySucceeded) {

                lvlChecker.pleaseDoLicenseCheckFlag = true;
                // Cleared so the loop waits for a fresh code instead of reading an old one.
                lvlChecker.m_ResponseCode_Received = string.Empty;
    
                float timeTaken = 0;
    
                checkIsRunning = true;

                while ( true ) {
                    // Yields one frame before each check.
                    yield return null;

          if ( lvlChecker.m_ResponseCode_Received != string.Empty ) {
            break;
          }

          if ( Time.frameCount % 100 == 0 ) {
            Debug.Log( "MendelLicenseChecker waiting for license check" );
          }

          // Unscaled time keeps the 30-second timeout running when timeScale is zero.
          timeTaken += Time.unscaledDeltaTime;

          if ( timeTaken > 30.0f ) {
            break;
          }
        }

        checkIsRunning = false;
      
        var theCode = lvlChecker.m_ResponseCode_Received; 
        Debug.Log("MendelLicenseChecker received:"+theCode);
        
                // A code that is empty after a timeout, or is not a number, fails TryParse and
                // stays -1. It is then invalid without showNoConn, so the "probably no license"
                // text is shown.
                resultInt = -1;
                int tempInt;
                if(int.TryParse(theCode,out tempInt)) {
                    resultInt = tempInt;
                    couldParseAsNumber = true;
                }
    
                isValid = false;
    
                resultAsEnum = (GoogleLicenseResultCode)resultInt;
                Debug.Log("MendelLicenseChecker as enum:"+resultAsEnum);

                if(resultInt == INVALIDCODE) {
                    isValid = false;
                } else {
                    isValid = true;
                    if(resultAsEnum == GoogleLicenseResultCode.ERROR_CONTACTING_SERVER ||
                      resultAsEnum == GoogleLicenseResultCode.ERROR_SERVER_FAILURE) {
                        isValid = false;
                        showNoConn = true;
                    }
                    if(resultAsEnum == GoogleLicenseResultCode.NOT_LICENSED) {
                        isValid = false;
                    }// 3,258,259 248 are basically invalid too
                    if(resultAsEnum == GoogleLicenseResultCode.ERROR_NOT_MARKET_MANAGED ||
                      resultAsEnum == GoogleLicenseResultCode.ERROR_NON_MATCHING_UID ||
                      resultAsEnum == GoogleLicenseResultCode.ERROR_INVALID_PACKAGE_NAME) {
                        isValid = false;
                    }
                }
            Debug.Log("MendelLicenseChecker isValid:"+isValid+" from:"+resultAsEnum+"("+resultInt+") showNoConn:"+showNoConn);
            } else {
                Debug.Log("MendelLicenseChecker licenseAlreadySucceeded");
                isValid = true;
            }
            // More than two touches appends the numeric code and enum name after "NOTSET".
            // Otherwise the text starts empty.
            bool showDetailedErr = Input.touchCount > 2;

            if(showDetailedErr) {
        textToShow += "\n\nCODE:"+resultInt+"\nas enum:"+resultAsEnum;
        if(!couldParseAsNumber) {
          textToShow += "\nnonNumb:"+lvlChecker.m_ResponseCode_Received;
        }
      } else {
        textToShow = string.Empty;
      }

    } else {
      // iOS counts as valid when no genuine check is available.
      isValid = true;

      // Aslog times each step of the genuine check.
      Aslog.StartIntervalTimer("GenuineCheck", false);

      bool genuineCheckerExists = Application.genuineCheckAvailable;

      Aslog.TimerInterval("genuineCheckAvailable", "GenuineCheck", 0);

      if (genuineCheckerExists) {
        isValid = Application.genuine;

        Aslog.TimerInterval("genuine", "GenuineCheck", 0);
      }

      Aslog.StopIntervalTimer(true, "GenuineCheck");
    }



        if (isValid) {
            if(uiPart) {
                uiPart.SetInVisible();
            }
            toDoForNonPegLegs();
        } else {
            if(isIos) {
        textToShow = Localize.FromID("MenuLabel.iOSGenuineCheckFail");
      } else {
        if(showNoConn) {
          // Appended, so any detailed code text comes before the localized message.
          textToShow += Localize.FromID("MenuLabel.GoogleLicenseCheckResultCheckConnection");
        } else {
          textToShow += Localize.FromID("MenuLabel.GoogleLicenseCheckResultProbablyNoLicense");
        }
      }
      Debug.Log(textToShow);
            if(uiPart) {
                uiPart.SetText(textToShow);
            }
        }


        // Resetting the received state lets a later call run a new check.
        if(!isValid) {
            lvlChecker.m_ResponseCode_Received = string.Empty;
            lvlChecker.m_LVL_Received = false;
        }
  }

const int INVALIDCODE = -1;
  [NonSerialized]
  public bool checkIsRunning;

  private static System.Action om;

  /// <summary>
  /// Runs only while the saved flag is unset. The callback sets and saves it only on success, so a
  /// failed check repeats on the next startup.
  /// </summary>
  public void StartupLicenseCheckCheck() {
    if(!MendelTools.SaveSystem.PlayerData.InitialLicenseCheckBeenDone) {
      Debug.Log("MendelLicenseChecker initial check");
      CheckLicenseAndDoShitOnSuccess(()=>{
        MendelTools.SaveSystem.PlayerData.InitialLicenseCheckBeenDone = true;
        MendelTools.SaveSystem.SavePlayerData();
      });
    }
  }
}
