/*
 * Drives an in-car dashboard for the player's vehicle: speed and RPM gauges, horn, steering wheel,
 * turn warning lamps with their sound, headlight beams and first-person body hiding. Init must run
 * before Update, since it fetches the car from CarParkGameRule.instance and the user data. UI
 * callbacks do not apply changes directly: OnToggleWarning and OnNextHeadLight update a field and
 * post a notification, and FreshWarningFlag and FreshHeadBeam copy that field from the
 * notification's sender and update the visuals. Init registers for both notification names and
 * posts both, so the initial state is drawn the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class VehicleDetailControl : MonoBehaviour {

    /// <summary>
    /// Copied from the notification sender in FreshHeadBeam; OnNextHeadLight advances it.
    /// </summary>
    public HeadlightState currentHeadLightState;

    
    public GameObject highbeam;
    public Light highbeamLight;
    public GameObject lowbeam;
    public Light lowbeamLight;
    public GameObject headLightNone;
    public GameObject headLightDash;
    public WarningFlag currentWarningFlag;

    public FrameImageAnimation leftTurnWarningAnimation;
    public FrameImageAnimation rightTurnWarningAnimation;
    public FrameImageAnimation bothTurnWarningAnimation;

    public ImageSlot speedSlot;
    public ImageSlot engineRmpSlot;

    public Transform vehicleSteeringWheel;
    public float vehicleSteeringWheelMoveSpeed = 30;
    public int steeringAngleDirection = -1;
    /// <summary>
    /// Current displayed wheel angle, eased toward the car's steering angle each frame.
    /// </summary>
    public float oldSteerAngle;


    public RCCCarControllerV2 userCar;
    public GameDataEditor.GDEUserDataData userData;

    /// <summary>
    /// Renderers hidden in first-person view.
    /// </summary>
    public List<MeshRenderer> bodyMeshRendererList = new List<MeshRenderer>();



    public Button hornButton;
    public bool isHornButtonDown;
    public AudioSource[] carHorns;
    /// <summary>
    /// -1 means not yet read; NowCarHorn fills it and Init clears it so a changed car is picked up.
    /// </summary>
    public int nowCarIndex = -1;

    public AudioSource NowCarHorn {
        get {
            if( nowCarIndex == -1 ) {
                // Drops the first three characters of nowcar and converts the rest to a zero-based
                // index, so a remainder of 7 gives 6; int.Parse throws if the rest is not an
                // integer.
                nowCarIndex = int.Parse( Main.Singleton().GetUserData().nowcar.Substring( 3 ) ) - 1;
            }

            if( carHorns.Length > 0 ) {
                // Clamping keeps an index beyond the array on the last horn.
                return carHorns[ Mathf.Clamp( this.nowCarIndex , 0 , carHorns.Length - 1 ) ];
            } else {
                return null;
            }
        }
    }

    public void Init( HeadlightState targetLightState , WarningFlag targetFlag ) {

        nowCarIndex = -1;

        this.isHornButtonDown = false;

        currentHeadLightState = targetLightState;
        currentWarningFlag = targetFlag;

        userCar = CarParkGameRule.instance.userCar;

        speedSlot.Init( speedSlot.maxSlot , userCar.maxspeed );
        engineRmpSlot.Init( engineRmpSlot.maxSlot , userCar.maxEngineRPM );

        userData = Main.Singleton( ).GetUserData( );

        // Beam intensities come from user data for day or night; a missing light is skipped.
        if( userData.isDayTime ) {

            if( lowbeamLight != null ) {
                lowbeamLight.intensity = userData.dayTimeLowBeamIntensity;
            }

            if( highbeamLight != null ) {
                highbeamLight.intensity = userData.dayTimeHightBeamIntensity;
            }

        } else {

            if( lowbeamLight != null ) {
                lowbeamLight.intensity = userData.nightTimeLowBeamIntensity;
            }

            if( highbeamLight != null ) {
                highbeamLight.intensity = userData.nightTimeHightBeamIntensity;
            }

        }

        NotificationCenter.DefaultCenter.AddObserver(this , "FreshWarningFlag" );

        NotificationCenter.DefaultCenter.AddObserver( this , "FreshHeadBeam" );

        NotificationCenter.DefaultCenter.PostNotification( this , "FreshWarningFlag" );

        NotificationCenter.DefaultCenter.PostNotification( this , "FreshHeadBeam" );


    }

    // Update is called once per frame
    public void Update()
    {
        speedSlot.FreshInfo(userCar.speed * speedScale);

        // While reversing, the RPM gauge is capped: with maxEngineRPM 7000 and
        // backwardEngineRpmPercent 0.5 it never shows above 3500.
        if ( userCar.motorInput < -0.05) {
            if( userCar.EngineRPM > userCar.maxEngineRPM * CarParkGameRule.instance.backwardEngineRpmPercent ) {
                engineRmpSlot.FreshInfo( userCar.maxEngineRPM * CarParkGameRule.instance.backwardEngineRpmPercent );
            } else {
                engineRmpSlot.FreshInfo( userCar.EngineRPM );
            }
        } else {
            engineRmpSlot.FreshInfo( userCar.EngineRPM );
        }


        if( hornButton != null ) {

            if( isHornButtonDown ) {
                // A held horn loops and restarts if it stopped; on release only looping is turned
                // off, so the current clip plays out instead of being cut.
                if( !NowCarHorn.isPlaying ) {
                    NowCarHorn.Play( );
                }

               if( !NowCarHorn.loop ) {
                    NowCarHorn.loop = isHornButtonDown;
                }
            } else {

                if( NowCarHorn.loop) {
                    NowCarHorn.loop = isHornButtonDown;
                }

            }
        }

        if( vehicleSteeringWheel != null ) {

            // Turns the wheel at most vehicleSteeringWheelMoveSpeed degrees per second, so 30 at
            // 60 fps is 0.5 degrees per frame; steeringAngleDirection -1 flips the car's steering
            // angle for the wheel's z rotation.
            oldSteerAngle = Mathf.MoveTowards( oldSteerAngle ,  userCar.SteeringWheenAngleDegree * steeringAngleDirection , this.vehicleSteeringWheelMoveSpeed * Time.deltaTime );
            vehicleSteeringWheel.localRotation = Quaternion.Euler( 0 , 0 , oldSteerAngle );

        }

        if( turnWarningAudioSource != null ) {

            // Silences a playing turn signal sound once the round is won.
            if( CarParkGameRule.instance.iswin  && turnWarningAudioSource.isPlaying ) {

                turnWarningAudioSource.loop = false;
                turnWarningAudioSource.Stop( );

            }

        }


    }

    public void HornButtonDown() {
        this.isHornButtonDown = true;
    }

    /// <summary>
    /// Release only ends looping; see Update.
    /// </summary>
    public void HornButtonUP() {
        this.isHornButtonDown = false;
    }

    public void OnToggleWarning( int flagValue ) {
        WarningFlag newFlagvalue = (WarningFlag)flagValue;

        // Pressing the active flag again turns warnings off: Left twice gives Left then None,
        // while Right after Left switches straight to Right.
        if( currentWarningFlag != newFlagvalue ) {
            currentWarningFlag = newFlagvalue;
        } else {
            currentWarningFlag = WarningFlag.None;
        }

        NotificationCenter.DefaultCenter.PostNotification( this , "FreshWarningFlag" );
    }

    public void OnNextHeadLight() {

        // Cycles None, LowBeam, HighBeam, then back to None.
        if( currentHeadLightState == HeadlightState.None ) {
            currentHeadLightState = HeadlightState.LowBeam;
        } else if( currentHeadLightState == HeadlightState.LowBeam ) {
            currentHeadLightState = HeadlightState.HighBeam;
        } else {
            currentHeadLightState = HeadlightState.None;
        }

        NotificationCenter.DefaultCenter.PostNotification( this , "FreshHeadBeam" );

    }

    public AudioSource turnWarningAudioSource;
    public void FreshWarningFlag( NotificationCenter.Notification note ) {

        // Reads the state from the sender, so every registered instance mirrors whichever one
        // posted; the cast throws if another type posts this name.
        VehicleDetailControl senderSource = ( VehicleDetailControl )note.sender;

        this.currentWarningFlag = senderSource.currentWarningFlag;


        if( this.turnWarningAudioSource != null ) {

            if( this.currentWarningFlag != WarningFlag.None ) {
                // Stop before Play restarts the looping sound from the beginning on every change.
                this.turnWarningAudioSource.Stop( );
                this.turnWarningAudioSource.loop = true;
                this.turnWarningAudioSource.Play( );

            } else {
                this.turnWarningAudioSource.Stop( );
            }

        }


        if( this.currentWarningFlag != WarningFlag.None ) {

            if( this.currentWarningFlag == WarningFlag.Left ) {

                // Restarts the left animation, with its timer set to one frame interval and frame
                // 0 shown; the other lamps are hidden.
                this.leftTurnWarningAnimation.nextLeftTime = this.leftTurnWarningAnimation.frameInterval;
                this.leftTurnWarningAnimation.gameObject.SetActive( true );
                this.leftTurnWarningAnimation.SetFrameIndex( 0 );

                this.rightTurnWarningAnimation.gameObject.SetActive( false );

                if( this.bothTurnWarningAnimation != null ) {
                    this.bothTurnWarningAnimation.gameObject.SetActive( false );
                }

            } else if( this.currentWarningFlag == WarningFlag.Right ) {

                this.rightTurnWarningAnimation.nextLeftTime = this.rightTurnWarningAnimation.frameInterval;
                this.rightTurnWarningAnimation.gameObject.SetActive( true );
                this.rightTurnWarningAnimation.SetFrameIndex( 0 );

                this.leftTurnWarningAnimation.gameObject.SetActive( false );

                if( this.bothTurnWarningAnimation != null ) {
                    this.bothTurnWarningAnimation.gameObject.SetActive( false );
                }

            } else if( this.currentWarningFlag == WarningFlag.Both ) {

                if( this.bothTurnWarningAnimation != null ) {
                    this.bothTurnWarningAnimation.nextLeftTime = this.bothTurnWarningAnimation.frameInterval;
                    this.bothTurnWarningAnimation.gameObject.SetActive( true );
                    this.bothTurnWarningAnimation.SetFrameIndex( 0 );

                    this.leftTurnWarningAnimation.gameObject.SetActive( false );
                    this.rightTurnWarningAnimation.gameObject.SetActive( false );

                } else {

                    // Without a dedicated hazard animation, Both shows the left and right
                    // animations together, each restarted.
                    this.leftTurnWarningAnimation.nextLeftTime = this.leftTurnWarningAnimation.frameInterval;
                    this.leftTurnWarningAnimation.gameObject.SetActive( true );
                    this.leftTurnWarningAnimation.SetFrameIndex( 0 );

                    this.rightTurnWarningAnimation.nextLeftTime = this.rightTurnWarningAnimation.frameInterval;
                    this.rightTurnWarningAnimation.gameObject.SetActive( true );
                    this.rightTurnWarningAnimation.SetFrameIndex( 0 );
                }



            }

        } else {

            // None hides all lamps; the hazard one only if assigned.
            this.leftTurnWarningAnimation.gameObject.SetActive( false );
            this.rightTurnWarningAnimation.gameObject.SetActive( false );

            if( this.bothTurnWarningAnimation != null ) {
                this.bothTurnWarningAnimation.gameObject.SetActive( false );

            }
        }


    }

    public void FreshHeadBeam( NotificationCenter.Notification note ) {

        VehicleDetailControl senderSource = ( VehicleDetailControl )note.sender;

        currentHeadLightState = senderSource.currentHeadLightState;

        // At night, when user data requires headlights, None is raised to LowBeam here, in this
        // instance's state.
        if( currentHeadLightState == HeadlightState.None && !this.userData.isDayTime && this.userData.requirdHeadLightInNightTime ) {
            currentHeadLightState = HeadlightState.LowBeam;
        }

        // The dash indicator is on in every case.
        headLightDash.SetActive( true );

        if( currentHeadLightState == HeadlightState.None ) {
            headLightNone.SetActive( true );
            lowbeam.SetActive( false );
            highbeam.SetActive( false );
        } else if( currentHeadLightState == HeadlightState.LowBeam ) {
            headLightNone.SetActive( false );
            lowbeam.SetActive( true );
            highbeam.SetActive( false );
            headLightDash.SetActive( true );
        } else {
            headLightNone.SetActive( false );
            lowbeam.SetActive( false );
            highbeam.SetActive( true );
            headLightDash.SetActive( true );
        }

        if( this.lowbeamLight != null ) {
            // The Light objects follow their beam objects' active state.
            this.lowbeamLight.gameObject.SetActive( lowbeam.activeSelf );
        }

        if( this.highbeamLight != null ) {
            this.highbeamLight.gameObject.SetActive( highbeam.activeSelf );
        }


    }

    /// <summary>
    /// Shown in first-person view, hidden otherwise.
    /// </summary>
    public Transform targetCompartment;

    /// <summary>
    /// Multiplies car speed before it reaches the speed gauge.
    /// </summary>
    public float speedScale = 1;

    /// <summary>
    /// true hides the body renderers and shows the compartment, false does the opposite; values are
    /// written only when they differ.
    /// </summary>
    public void ToggleFirstCameraView( bool targetFlag ) {

        for( int i = 0; i < bodyMeshRendererList.Count ; i++) {
            if( bodyMeshRendererList[ i ] != null ) {
                if( bodyMeshRendererList[ i ].enabled != !targetFlag ) {
                    bodyMeshRendererList[ i ].enabled = !targetFlag;
                }
            }
        }

        if( targetCompartment != null ) {
            if( targetCompartment.gameObject.activeSelf != targetFlag ) {
                targetCompartment.gameObject.SetActive( targetFlag );
            }
        }

    }

}
