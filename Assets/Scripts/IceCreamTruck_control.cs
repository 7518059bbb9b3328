/*
 * Drives a self-playing ice cream truck: a timer started in Start calls ChangeTruck every 0.66
 * seconds, which starts the engine on its first tick and then triggers flips, ball resets, honks,
 * dances and facial expressions by tick count. Update, once the engine runs, turns the Vertical
 * and Horizontal axes into wheel torque, braking and steering, then animates the visual
 * suspension, doors and face bones and eases the camera in or out. activeState is the shared pose
 * index; collisions, airtime, throttle, expressions and dancing all write it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class IceCreamTruck_control
	: MonoBehaviour
	{
		public Camera Cam;
		public Light mainLight;
		/// <summary>
		/// Starts engaged and this class only ever clears it, on the first frame with positive
		/// scaled throttle; until then every wheel gets 1000 brake torque.
		/// </summary>
		public bool handbrake;
		/// <summary>
		/// Ray distance below which a tire counts as touching ground and is pushed up to meet it.
		/// </summary>
		public float suspensionRelax;
		/// <summary>
		/// Applied to all four wheels every frame and kept when Update does not recompute it, so
		/// the default 10 applies before the engine starts.
		/// </summary>
		public int motorThrottle;
		public int breakPower;
		public GameObject ball1;
		public GameObject ball2;
		public GameObject ball3;
		public GameObject ball4;
		public AudioSource engineStartup;
		public AudioSource engineAudio;
		public AudioSource engineReverse;
		public AudioSource jumpAudio;
		public AudioSource honkAudio;
		public AudioSource soundEffects;
		public AudioSource tyreSkid;
		public AudioClip[] carhitClips;
		public GameObject wheelFrontLeft;
		public GameObject wheelFrontRight;
		public GameObject wheelBackLeft;
		public GameObject wheelBackRight;
		public Transform tireFrontLeft;
		public Transform tireFrontRight;
		public Transform tireBackLeft;
		public Transform tireBackRight;
		public WheelCollider wheelCollider_FL;
		public WheelCollider wheelCollider_FR;
		public WheelCollider wheelCollider_BL;
		public WheelCollider wheelCollider_BR;
		public Transform rod_FL;
		public Transform rod_FR;
		public Transform rod_BL;
		public Transform rod_BR;
		public Transform sideDoorLeft;
		public Transform sideDoorRight;
		public Transform rearDoor;
		public float targetDoor1;
		public float targetDoor2;
		public float targetDoor3;
		/// <summary>
		/// Index into states, lipStates and eyeStates; an index past an array's end leaves that
		/// array's targets unchanged.
		/// </summary>
		public int activeState;
		/// <summary>
		/// Per pose: x and y are target z angles for bone1 and bone2, z and w their target local y
		/// positions.
		/// </summary>
		public Vector4[] states;
		public float targetAngleZ;
		public float targetAngleZ2;
		public float targetPosY;
		public float targetPosY2;
		public Transform bone1;
		public Transform bone2;
		public Vector3[] lipStates;
		public float targetPosY3;
		public float targetPosY4;
		public float targetPosY5;
		public Transform boneUpperlip;
		public Transform boneLowerlip;
		public Transform boneCheek;
		public Vector2[] eyeStates;
		public float targetAngleX;
		public float targetAngleY;
		public Transform eyes;
		public float smooth;
		/// <summary>
		/// Each SmoothDamp channel keeps its own velocity, since SmoothDamp carries speed between
		/// frames through this ref.
		/// </summary>
		private float door1Velocity;
		private float door2Velocity;
		private float door3Velocity;
		private float yVelocity;
		private float yVelocity2;
		private float zVelocity;
		private float zVelocity2;
		private float yVelocity3;
		private float yVelocity4;
		private float yVelocity5;
		private float xVelocity;
		private float xVelocity2;
		private bool expressionZoom;
		private float camVelocity;
		/// <summary>
		/// Per-tire Lerp factors for easing down when no ground is near; they grow 0.1 per second
		/// and reset to 0 on contact.
		/// </summary>
		private float P1;
		private float P2;
		private float P3;
		private float P4;
		private bool AirTime;
		private bool engineStarted;
		private bool isDancing;
		private bool isHonking;
		public GameObject nose;
		public Light noseLight;
		public Material[] noseMaterials;
		public int spectrum;
		public int freq;
		public float[] number;
		private Vector2 danceStrength;
		private int changeTruck;
		
		public IceCreamTruck_control()
		{
			this.handbrake = true;
			this.suspensionRelax = 0.5f;
			this.motorThrottle = 10;
			this.breakPower = 1000;
			this.smooth = 0.3f;
		}
		
		public virtual void Start()
		{
			// Center of mass 0.75 up and 0.15 forward in local space; flipAround lowers it briefly
			// and restores this value.
			this.transform.rigidbody.centerOfMass = new Vector3(0.0f,0.75f,0.15f);
			mainLight.shadows = LightShadows.None;
			danceStrength.x = 1.5f;
			danceStrength.y = 7;
			// First call after 1 second, then every 0.66 seconds, so tick 63 comes about 42
			// seconds after Start.
			InvokeRepeating("ChangeTruck",1,0.66f);
		}
		
		public virtual IEnumerator OnCollisionEnter(Collision collision)
		{
			// Hits while this component's own AudioSource is playing are skipped entirely, face
			// change included.
			if(!audio.isPlaying){
				if(collision.relativeVelocity.magnitude > 0.1f)
				{
					if(carhitClips.Length > 0)
					{
						audio.clip = carhitClips[UnityEngine.Random.Range(0,carhitClips.Length)];
						// Volume grows with impact speed; for example, speed 6 gives 0.1 + 0.3 =
						// 0.4.
						audio.volume = (0.1f + (collision.relativeVelocity.magnitude  / 20));
						audio.Play();
					}
					if(collision.relativeVelocity.magnitude > 10)
					{
						// Pose 4 shows for one second, but Update may overwrite activeState
						// meanwhile, and the reset to 0 happens regardless.
						activeState=4;
						yield return new WaitForSeconds(1);
						activeState=0;
					}
				}
			}
		}
		
		/// <summary>
		/// Throttle input and Jump are ignored until engineStarted is set, 1.25 seconds after the
		/// startup sound begins.
		/// </summary>
		public virtual IEnumerator StartEngine()
		{
			engineStartup.Play();
			yield return new WaitForSeconds(1.25f);
			engineAudio.Play();
			engineStarted = true;
		}
		
		public virtual void ChangeTruck()
		{
			// Divisors are tested largest first and only the first match runs, so 36 takes the %18
			// branch and 63 flips instead of honking.
			changeTruck++;
			if(changeTruck == 1)
			{
				StartCoroutine(StartEngine());
			}
			else if(changeTruck % 63 == 0)
			{
				StartCoroutine(flipAround());
			}
			else if(changeTruck % 60 == 0)
			{
				// Multiples of 60 that are not multiples of 63 zoom out and put the four balls
				// back at fixed spots 12 units up.
				expressionZoom = false;
				ball1.transform.position = new Vector3(-27.04626f,12,-27.81997f);
				ball2.transform.position = new Vector3(-34.14407f,12,-18.90167f);
				ball3.transform.position = new Vector3(20.87814f,12,-33.0068f);
				ball4.transform.position = new Vector3(37.82251f,12,-6.25704f);
			}
			else if(changeTruck % 21 == 0)
			{
				StartCoroutine(Honk());
			}
			else if(changeTruck % 18 == 0)
			{
				// Dance toggles, so successive %18 and %12 ticks switch dancing on and off.
				setExpression(1);
				Dance();
			}
			else if(changeTruck % 15 == 0)
			{
				setExpression(2);
			}
			else if(changeTruck % 12 == 0)
			{
				Dance();
				setExpression(0);
			}
			else if(changeTruck % 9 == 0)
			{
				setExpression(1);
			}
			else if(changeTruck % 6 == 0)
			{
				setExpression(2);
			}
			else if(changeTruck % 3 == 0)
			{
				setExpression(0);
			}
		}
		
		public virtual void OnGUI()
		{
		}
		
		public virtual void setExpression(int type)
		{
			// Update can overwrite this pose right after, through airtime, forward throttle or
			// dancing.
			expressionZoom = true;
			activeState = type;
		}
		
		public virtual IEnumerator flipAround()
		{
			// && binds before ||, so this acts when both left wheels or both right wheels are off
			// the ground.
			if(!wheelCollider_FL.isGrounded && !wheelCollider_BL.isGrounded || !wheelCollider_FR.isGrounded && !wheelCollider_BR.isGrounded)
			{
				// Dropping the center of mass to 0 and adding a single upward push and z torque
				// tips the truck; the usual height returns after 2 seconds.
				transform.rigidbody.centerOfMass = new Vector3(0,0f,0.15f);
				transform.rigidbody.AddForce(0,200,0);
				transform.rigidbody.AddTorque(0,0,100);
				yield return new WaitForSeconds(2);
				transform.rigidbody.centerOfMass = new Vector3(0,0.75f,0.15f);
			}
		}
		
		/// <summary>
		/// Starting a dance sets pose 1 and a dark nose; from then on Update lights the nose and
		/// randomizes the pose each frame.
		/// </summary>
		public virtual void Dance()
		{
			if(!isDancing){
				isDancing = true;
				nose.renderer.material = noseMaterials[0];
				noseLight.enabled = false;
				activeState = 1;
			}
			else{
				isDancing = false;
			}
		}
		
		public virtual void Jump()
		{
			// Grounded front wheels get 60 upward and back wheels 52, each applied at that wheel's
			// position.
			if(engineStarted){
				jumpAudio.Play();
				if(wheelCollider_FL.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,60,0),wheelFrontLeft.transform.position);
				if(wheelCollider_FR.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,60,0),wheelFrontRight.transform.position);
				if(wheelCollider_BL.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,52,0),wheelBackLeft.transform.position);
				if(wheelCollider_BR.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,52,0),wheelBackRight.transform.position);
			}
		}
		
		public virtual IEnumerator Honk()
		{
			// isHonking stops Update darkening the nose during the 0.1 second flash; the closing
			// lines darken it even while dancing, until the next dance frame relights it.
			isHonking = true;
			nose.renderer.material = noseMaterials[1];
			noseLight.enabled = true;
			honkAudio.Play();
			yield return new WaitForSeconds(0.1f);
			isHonking = false;
			nose.renderer.material = noseMaterials[0];
			noseLight.enabled = false;
		}
		
		public virtual void Update()
		{
			// Both branches share camVelocity: in, toward local z -6 over about 0.3 seconds; out,
			// toward -12 over about 1 second.
			if(expressionZoom)
			{
				float tempZoom = Mathf.SmoothDamp(Cam.transform.localPosition.z, -6f, ref camVelocity, 0.3f);
				Vector3 tempCamPos = Cam.transform.localPosition;
				tempCamPos.z = tempZoom;
				Cam.transform.localPosition = tempCamPos;
			}
			else{
				float tempZoom = Mathf.SmoothDamp(Cam.transform.localPosition.z, -12, ref camVelocity, 1f);
				Vector3 tempCamPos = Cam.transform.localPosition;
				tempCamPos.z = tempZoom;
				Cam.transform.localPosition = tempCamPos;
			}
			//If no wheel touches the ground the truck is in the air
			if(!wheelCollider_FL.isGrounded && !wheelCollider_BL.isGrounded && !wheelCollider_FR.isGrounded && !wheelCollider_BR.isGrounded)
			{
				// Airborne forces pose 2 each frame, and the throttle block below will not replace
				// it while AirTime holds.
				AirTime = true;
				activeState=2;
			}
			else{
				AirTime = false;
			}
			// Front-right rpm scaled down; 200 gives 10, widening the full steering lock from 30
			// to 40 degrees.
			float rpm = wheelCollider_FR.rpm / 20;
			float throttle = Input.GetAxis("Vertical");
			float steerAngle = Input.GetAxis("Horizontal") * (30f + rpm);
			if(engineStarted){
				if(throttle >= 0.0f){
					engineReverse.volume = 0;
					engineAudio.volume = 0.9f + UnityEngine.Random.Range(-0.2f,0.0f);
					// Only reverse rotation raises pitch: rpm -20 with full throttle gives 0.5 +
					// 0.5 + 0.5 plus up to 0.15.
					float clampedRpm = 0.0f;
					if(rpm < 0.0f){
						clampedRpm = rpm;
					}
					//Sets the pitch to change on the "engineAudio" sound. The pitch changes depending on the current rpm,
					//so the truck sounds faster when going forward.
					engineAudio.pitch = 0.5f + (-clampedRpm / 40 + (throttle / 2)+UnityEngine.Random.Range(0.0f,0.15f));
					// Full throttle at rpm 0 gives 25, and the cast truncates -87.5 to -87. Below
					// rpm -25 the factor turns negative, so forward input yields negative throttle
					// and the reverse block below also runs.
					throttle = throttle * (25+rpm);
					motorThrottle = (int)(-throttle * 3.5f);
					if(throttle > 0.0f){
						expressionZoom = false;
						if(!AirTime){
							//Goes to expression 2-"smile" when going up to velocity.
							activeState = 1;
						}
						handbrake = false;
					}
				}
				if(throttle < 0.0f){
					// For reverse input throttle is still the raw axis, so -1 gives 1.0 plus -0.1
					// to 0.15.
					engineAudio.pitch = 0.5f - (throttle / 2) + UnityEngine.Random.Range(-0.1f,0.15f);
					//Sets volume of the "engineReverse" and "engineAudio" audios when reversing
					engineReverse.volume = 0.6f;
					engineAudio.volume = 0.5f;
					// Full reverse at rpm 0 gives -15 and a motorThrottle of 30.
					throttle = throttle * (15 - rpm);
					motorThrottle = (int)(-throttle * 2);
					expressionZoom = false;
				}
			}
			//If velocity goes left or right, the truck wheels will get directed to correct the path.
			if(steerAngle > 0.0f){
				// Steering rotates the wheel objects; no WheelCollider steerAngle is set in this
				// class. At steer 0 neither branch runs and the wheels keep their last angle.
				Vector3 tempWheel = wheelFrontLeft.transform.localEulerAngles;
				tempWheel.y = steerAngle;
				wheelFrontLeft.transform.localEulerAngles = tempWheel;
				Vector3 tempWheel2 = wheelFrontRight.transform.localEulerAngles;
				tempWheel2.y = steerAngle+1;
				wheelFrontRight.transform.localEulerAngles = tempWheel2;
			}
			if(steerAngle < 0.0f){
				Vector3 tempWheel3 = wheelFrontLeft.transform.localEulerAngles;
				tempWheel3.y = steerAngle+1;
				wheelFrontLeft.transform.localEulerAngles = tempWheel3;
				Vector3 tempWheel4 = wheelFrontRight.transform.localEulerAngles;
				tempWheel4.y = steerAngle;
				wheelFrontRight.transform.localEulerAngles = tempWheel4;
			}
			//This is for "Ice Cream Truck" any individual wheel motor torque, that becomes equal to motorThrottle
			wheelCollider_FL.motorTorque = motorThrottle;
			wheelCollider_FR.motorTorque = motorThrottle;
			wheelCollider_BL.motorTorque = motorThrottle;
			wheelCollider_BR.motorTorque = motorThrottle;
			//If "handbrake = ON", the wheels will turn to his maximum disabling velocity and playing the "tyreSkid" audio.
			if(handbrake){
				wheelCollider_FL.brakeTorque = 1000;
				wheelCollider_FR.brakeTorque = 1000;
				wheelCollider_BL.brakeTorque = 1000;
				wheelCollider_BR.brakeTorque = 1000;
				if(!tyreSkid.isPlaying)
				{
					// The skid needs over 6.5 on the world x or z velocity; speed split across
					// both axes below that stays silent.
					if(this.transform.rigidbody.velocity.z > 6.5f || this.transform.rigidbody.velocity.x > 6.5f
						|| this.transform.rigidbody.velocity.z < -6.5f || this.transform.rigidbody.velocity.x < -6.5f)
						tyreSkid.Play();
				}
			}
			//Normal horizontal engine when "handbrake = OFF"
			else{
				// breakPower also defaults to 1000, so releasing the handbrake changes nothing
				// unless the serialized value differs.
				wheelCollider_FL.brakeTorque = breakPower;
				wheelCollider_FR.brakeTorque = breakPower;
				wheelCollider_BL.brakeTorque = breakPower;
				wheelCollider_BR.brakeTorque = breakPower;
			}
			//Menage the wheels by giving them a direct path
			Vector3 down = tireFrontLeft.TransformDirection(Vector3.down);
			P1 += Time.deltaTime / 10;
			P2 += Time.deltaTime / 10;
			P3 += Time.deltaTime / 10;
			P4 += Time.deltaTime / 10;
			RaycastHit hit;
			if(Physics.Raycast(wheelFrontLeft.transform.position, down, out hit))
			{
				// Contact: the tire sits at 0.31 minus the hit distance, so 0.2 away gives y 0.11.
				if(hit.distance < suspensionRelax)
				{
					P1 = 0;
					float temp5 = 0.31f - hit.distance;
					Vector3 tempSus = tireFrontLeft.localPosition;
					tempSus.y = temp5;
					tireFrontLeft.localPosition = tempSus;
				}
				else{
					// Lerp toward -0.15 by a fraction that reaches 1 after 10 seconds without
					// contact. A ray that hits nothing leaves the tire where it is.
					float temp6 = Mathf.Lerp(tireFrontLeft.localPosition.y, -0.15f, P1);
					Vector3 tempSus2 = tireFrontLeft.localPosition;
					tempSus2.y = temp6;
					tireFrontLeft.localPosition = tempSus2;
				}
			}
			RaycastHit hit2;
			if(Physics.Raycast(wheelFrontRight.transform.position, down, out hit2))
			{
				if(hit2.distance < suspensionRelax)
				{
					P2 = 0;
					float temp7 = 0.31f - hit2.distance;
					Vector3 tempSus3 = tireFrontRight.localPosition;
					tempSus3.y = temp7;
					tireFrontRight.localPosition = tempSus3;
				}
				else{
					float temp8 = Mathf.Lerp(tireFrontRight.localPosition.y, -0.15f, P2);
					Vector3 tempSus4 = tireFrontRight.localPosition;
					tempSus4.y = temp8;
					tireFrontRight.localPosition = tempSus4;
				}
			}
			RaycastHit hit3;
			if(Physics.Raycast(wheelBackLeft.transform.position, down, out hit3))
			{
				if(hit3.distance < suspensionRelax)
				{
					P3 = 0;
					float temp9 = 0.31f - hit3.distance;
					Vector3 tempSus5 = tireBackLeft.localPosition;
					tempSus5.y = temp9;
					tireBackLeft.localPosition = tempSus5;
				}
				else{
					float temp10 = Mathf.Lerp(tireBackLeft.localPosition.y, -0.15f, P3);
					Vector3 tempSus6 = tireBackLeft.localPosition;
					tempSus6.y = temp10;
					tireBackLeft.localPosition = tempSus6;
				}
			}
			RaycastHit hit4; 
			if(Physics.Raycast(wheelBackRight.transform.position, down, out hit4))
			{
				if(hit4.distance < suspensionRelax)
				{
					P4 = 0;
					float temp11 = 0.31f - hit4.distance;
					Vector3 tempSus7 = tireBackRight.localPosition;
					tempSus7.y = temp11;
					tireBackRight.localPosition = tempSus7;
				}
				else{
					float temp12 = Mathf.Lerp(tireBackRight.localPosition.y, -0.15f, P4);
					Vector3 tempSus8 = tireBackRight.localPosition;
					tempSus8.y = temp12;
					tireBackRight.localPosition = tempSus8;
				}
			}
			rod_FL.LookAt(tireFrontLeft.transform);
			rod_FR.LookAt(tireFrontRight.transform);
			rod_BL.LookAt(tireBackLeft.transform);
			rod_BR.LookAt(tireBackRight.transform);
			//This is for the side door movement
			Vector3 tempDoor = sideDoorLeft.localEulerAngles;
			// Nothing in this class writes the targetDoor values.
			tempDoor.z = Mathf.SmoothDamp(sideDoorLeft.localEulerAngles.z,targetDoor1, ref door1Velocity, smooth);
			sideDoorLeft.localEulerAngles = tempDoor;

			Vector3 tempDoor2 = sideDoorRight.localEulerAngles;
			tempDoor2.z = Mathf.SmoothDamp(sideDoorRight.localEulerAngles.z, targetDoor2, ref door2Velocity, smooth);
			sideDoorRight.localEulerAngles = tempDoor2;
				
			Vector3 tempDoor3 = rearDoor.localEulerAngles;
			tempDoor3.z = Mathf.SmoothDamp(rearDoor.localEulerAngles.z, targetDoor3, ref door3Velocity, smooth);
			rearDoor.localEulerAngles = tempDoor3;
			//This transition effect is for bone movement on the truck main body
			//Bone z control
			Vector3 tempBone1 = bone1.transform.localEulerAngles;
			// These eases use the previous targets; the pose chosen below takes effect from the
			// next frame.
			tempBone1.z = Mathf.SmoothDamp(bone1.transform.localEulerAngles.z, targetAngleZ, ref zVelocity, smooth);
			bone1.transform.localEulerAngles = tempBone1;
				
			Vector3 tempBone2 = bone2.transform.localEulerAngles;
			tempBone2.z = Mathf.SmoothDamp(bone2.transform.localEulerAngles.z, targetAngleZ2, ref zVelocity2, smooth);
			bone2.transform.localEulerAngles = tempBone2;
				
			Vector3 tempPos1 = bone1.transform.localPosition;
			tempPos1.y = Mathf.SmoothDamp(bone1.transform.localPosition.y, targetPosY, ref yVelocity, smooth);
			bone1.transform.localPosition = tempPos1;
				
			Vector3 tempPos2 = bone2.transform.localPosition;
			tempPos2.y = Mathf.SmoothDamp(bone2.transform.localPosition.y, targetPosY2, ref yVelocity2, smooth);
			bone2.transform.localPosition = tempPos2;
			//Bone Y control
			Vector3 tempBone3 = boneUpperlip.transform.localPosition;
			tempBone3.y = Mathf.SmoothDamp(boneUpperlip.transform.localPosition.y, targetPosY3, ref yVelocity3, smooth);
			boneUpperlip.transform.localPosition = tempBone3;
				
			Vector3 tempBone4 = boneLowerlip.transform.localPosition;
			tempBone4.y = Mathf.SmoothDamp(boneLowerlip.transform.localPosition.y, targetPosY4, ref yVelocity4, smooth);
			boneLowerlip.transform.localPosition = tempBone4;
				
			Vector3 tempBone5 = boneCheek.transform.localPosition;
			tempBone5.y = Mathf.SmoothDamp(boneCheek.transform.localPosition.y, targetPosY5, ref yVelocity5, smooth);
			boneCheek.transform.localPosition = tempBone5;
				
			Vector3 tempEye = eyes.transform.localEulerAngles;
			tempEye.y = Mathf.SmoothDamp(eyes.transform.localEulerAngles.y, targetAngleX, ref xVelocity, smooth);
			eyes.transform.localEulerAngles = tempEye;
				
			Vector3 tempEye2 = eyes.transform.localEulerAngles;
			tempEye2.z = Mathf.SmoothDamp(eyes.transform.localEulerAngles.z, targetAngleY, ref xVelocity2, smooth);
			eyes.transform.localEulerAngles = tempEye2;
			//Truck boy movement playing the expression animation
			if(activeState < states.Length)
			{
				Vector4 bodyState = states[activeState];
				targetAngleZ = bodyState.x;
				targetAngleZ2 = bodyState.y;
				targetPosY = bodyState.z;
				targetPosY2 = bodyState.w;
			}
			if(activeState < lipStates.Length)
			{
				Vector3 lipState = lipStates[activeState];
				targetPosY3 = lipState.x;
				targetPosY4 = lipState.y;
				targetPosY5 = lipState.z;
			}
			if(activeState < eyeStates.Length)
			{
				Vector2 eyeState = eyeStates[activeState];
				targetAngleX = eyeState.x;
				targetAngleY = eyeState.y;
			}
			//Truck "Honk" and Boy transition during "dance mode ON"
			if(isDancing)
			{
				// Integer Random.Range excludes the upper bound, so dancing picks poses 0 to 3
				// every frame, overriding earlier writes.
				activeState = UnityEngine.Random.Range(0,4);
				nose.renderer.material = noseMaterials[1];
				noseLight.enabled = true;
				// Each grounded wheel gets its own random push between 1.5 and 7, as Start sets,
				// so the body bounces unevenly.
				if(wheelCollider_FL.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,UnityEngine.Random.Range(danceStrength.x,danceStrength.y),0),wheelFrontLeft.transform.position);
				if(wheelCollider_FR.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,UnityEngine.Random.Range(danceStrength.x,danceStrength.y),0),wheelFrontRight.transform.position);
				if(wheelCollider_BL.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,UnityEngine.Random.Range(danceStrength.x,danceStrength.y),0),wheelBackLeft.transform.position);
				if(wheelCollider_BR.isGrounded)
					transform.rigidbody.AddForceAtPosition(new Vector3(0,UnityEngine.Random.Range(danceStrength.x,danceStrength.y),0),wheelBackRight.transform.position);
			}
			else if(!isHonking){
				nose.renderer.material = noseMaterials[0];
				noseLight.enabled = false;
			}
		}
		
		public virtual void Main()
		{
		}
		
	}
