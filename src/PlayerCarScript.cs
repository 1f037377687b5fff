/*
 * Drives a four-wheeled vehicle through its WheelColliders. Start tunes the centre of mass and the
 * wheel-speed cap by object name and loaded scene. Each Update adds extra downforce and
 * speed-based drag, and derives engine RPM from the wheel speeds. It then calls ShiftGears, so the
 * torque set afterwards uses the newly chosen gear. Drive torque and part of the steering come
 * from the public yAxis and xAxis fields, which this class never writes. GamePlayGUI.Gear4WD
 * switches between averaging and driving all four wheels or only the rear pair.
 */
using UnityEngine;

public class PlayerCarScript : MonoBehaviour {

    public WheelCollider FrontLeftWheel;

    public WheelCollider FrontRightWheel;

    public WheelCollider RearLeftWheel;

    public WheelCollider RearRightWheel;

    public float[] GearRatio;

    public int CurrentGear= 0;

    public float EngineTorque;

    public float MaxEngineRPM;

    public float MinEngineRPM;

    float EngineRPM = 0.0f;

    /// <summary>
    /// Wheel rpm limit, in either direction, above which a wheel's motor torque is cut; it defaults
    /// to 80 and is lowered in Start for the Hummer models.
    /// </summary>
    int maxRPM=80;

    public float xAxis;

    public float yAxis;

    public int BrakeTorque;

    public float targetPitch;

    public float Fuel=100;



    public float PitchUpTimer;

    public float PitchDownTimer;

    public float CurrentPitch=0.8f;
	
    public virtual void Start () {
	
        // Terrain textures are drawn at full detail out to 10000 units before the base map takes
        // over.
        Terrain.activeTerrain.basemapDistance = 10000;

        if (transform.name.Equals ("Hummer-H1")) {

            // The H1 is capped at 70 in scene index 1 and at 50 in every other scene.
            if(Application.loadedLevel==1)
                maxRPM = 70;
            else
                maxRPM = 50;

            // Only the height of the centre of mass is replaced; x and z keep the physics engine's
            // computed values.
            rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x, 60, rigidbody.centerOfMass.z);

		} else if (transform.name.Equals ("Hummer-H2")) {

            // The H2 is lowered only in scene 14; elsewhere it keeps the default cap of 80.
            if (Application.loadedLevel == 14)
                maxRPM = 50;

            rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x, 40, rigidbody.centerOfMass.z);

		} else if (transform.name.Equals ("Mitsubishi-L200")) {	

			// This model also shifts its centre of mass 25 units forward along z.
			rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x, 45, rigidbody.centerOfMass.z+25);

		}else if (transform.name.Equals ("LandRover")) {

			rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x, 40, rigidbody.centerOfMass.z);

        } else if (transform.name.Equals("DodgeRam")) {

            rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, 40, rigidbody.centerOfMass.z);

		}
    }

    // Update is called once per frame

    public virtual void Update () {
	
        // This downward push is added every rendered frame, on top of normal gravity.
        rigidbody.AddForce (Vector3.up *  -90000);

        // Drag grows with speed: at 25 units per second, drag is 0.1.
        rigidbody.drag = rigidbody.velocity.magnitude /250;

        if (GamePlayGUI.Gear4WD) {
            // Example: wheel rpms of 40, 40, 60 and 60 average to 50; with a gear ratio of 3,
            // EngineRPM is 150.
            EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm + RearLeftWheel.rpm + RearRightWheel.rpm) / 4 * GearRatio [CurrentGear];
        } else {
            EngineRPM = ((RearRightWheel.rpm + RearLeftWheel.rpm) / 2) * GearRatio [CurrentGear];
        }

        ShiftGears ();

        // Pitch rises while either the yAxis field or the keyboard's vertical axis is non-zero.
        if (yAxis > 0 || yAxis < 0 || Input.GetAxis ("Vertical") > 0 || Input.GetAxis ("Vertical") < 0) {
		
			// Lerp clamps its t value to 1, and the timer grows by 1.5 per second, so pitch
			// reaches targetPitch in about 0.67 s.
			audio.pitch = Mathf.Lerp(CurrentPitch, targetPitch, PitchUpTimer);
			
			PitchUpTimer += Time.deltaTime * 1.5f;
			
			PitchDownTimer = 0;	
		}else {
			
			if(audio.pitch>0.8f) {
				
				if(yAxis==0 || Input.GetAxis("Vertical")==0) {
						
					// Pitch falls back to 0.8 over about 0.67 s. CurrentPitch records how far it
					// fell, so the next rise starts from that value.
					audio.pitch = Mathf.Lerp(targetPitch, 0.8f, PitchDownTimer);

					CurrentPitch = audio.pitch;

					PitchDownTimer += Time.deltaTime * 1.5f;

					PitchUpTimer = 0;
					
				}
				
			}else if(audio.pitch==0.8f) {
					
				audio.pitch = 0.8f;	
					
			}		
			
		}





        FrontLeftWheel.steerAngle =10 * Input.GetAxis ("Horizontal")*3;

        FrontRightWheel.steerAngle =10 * Input.GetAxis ("Horizontal")*3;

        if (GamePlayGUI.Gear4WD) {
            // Torque is divided by the gear ratio. Example: EngineTorque 600, ratio 3 and yAxis 1
            // give 200 per wheel.
            FrontLeftWheel.motorTorque = (EngineTorque / GearRatio [CurrentGear]) * yAxis;

            FrontRightWheel.motorTorque = (EngineTorque / GearRatio [CurrentGear]) * yAxis;
        } else {
            FrontLeftWheel.motorTorque = 0;

            FrontRightWheel.motorTorque = 0;
        }

        RearLeftWheel.motorTorque = (EngineTorque / GearRatio [CurrentGear]) * yAxis;

        RearRightWheel.motorTorque = (EngineTorque / GearRatio [CurrentGear]) * yAxis;

        FrontLeftWheel.steerAngle += 6 * xAxis;
            
        FrontRightWheel.steerAngle += 6 * xAxis;
     

        // These cuts run after torque is assigned, so the rpm cap overrides throttle for this
        // frame.
        if (FrontRightWheel.rpm > maxRPM || FrontRightWheel.rpm < -maxRPM)
            FrontRightWheel.motorTorque =0;

        if (FrontLeftWheel.rpm > maxRPM || FrontLeftWheel.rpm < -maxRPM)
            FrontLeftWheel.motorTorque =0;

        if (RearLeftWheel.rpm > maxRPM || RearLeftWheel.rpm < -maxRPM)
            RearLeftWheel.motorTorque =0;

        if (RearRightWheel.rpm > maxRPM || RearRightWheel.rpm < -maxRPM)
            RearRightWheel.motorTorque =0;

        	

		FrontLeftWheel.brakeTorque = BrakeTorque;

		FrontRightWheel.brakeTorque = BrakeTorque;

		RearLeftWheel.brakeTorque = BrakeTorque;

		RearRightWheel.brakeTorque = BrakeTorque;

        // The signed torques are summed first, so opposing torques cancel before Abs is taken.
        // Example: four wheels at 200 each burn 0.8 fuel per frame.
        float fuelConsumption = FrontLeftWheel.motorTorque + FrontRightWheel.motorTorque + RearLeftWheel.motorTorque + RearRightWheel.motorTorque;
		           
        // Fuel can end slightly below zero. Only the engine audio checks it; the torque
        // assignments above do not.
        if (Fuel > 0){

		    Fuel = Fuel - Mathf.Abs(fuelConsumption) * 0.001f;	

        }else{

		    audio.Stop ();

        }
	}
	


   /// <summary>
   /// Gears are chosen from FrontLeftWheel.rpm alone, although EngineRPM is an average. If no gear
   /// qualifies, CurrentGear stays unchanged.
   /// </summary>
   public virtual void ShiftGears(){

        int AppropriateGear;

        if (EngineRPM >= MaxEngineRPM) {
            
			AppropriateGear=CurrentGear;
            
			// On over-revving, this picks the lowest index that keeps the rpm under the maximum.
			// Example: rpm 100, ratios {4, 3, 2}, maximum 350: index 0 gives 400, index 1 gives
			// 300, so gear 1 is chosen.
			for (int i = 0; i < GearRatio.Length; i++) {
                
				if (FrontLeftWheel.rpm * GearRatio [i] < MaxEngineRPM) {
                    
					AppropriateGear = i;
                    
					break;
                
				}
            
			}
            
			CurrentGear = AppropriateGear;
        
		}
        
		if (EngineRPM <= MinEngineRPM) {
            
			AppropriateGear=CurrentGear;
            
			// On under-revving, this searches from the highest index down for the first gear that
			// stays above MinEngineRPM.
			for (int j = GearRatio.Length-1; j>=0 ; j--) {
                
				if (FrontLeftWheel.rpm * GearRatio [j] > MinEngineRPM) {
                    
					AppropriateGear = j;
                    
					break;
                
				}
            
			}
            
			CurrentGear = AppropriateGear;
        
		}


    }




}
