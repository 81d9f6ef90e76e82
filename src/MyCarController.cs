/*
 * Drives a wheeled rigidbody from player input. Each physics step computes the speed from the
 * first wheel, applies motor torque and speed-scaled steering, snaps the visible wheels to the
 * ground, and then applies or releases the handbrake. Each frame, Update spins and steers the
 * visible wheel meshes. The wheelCollider and WheelsTransforms arrays are paired by index, and the
 * first two entries are the steered front wheels.
 */
using UnityEngine;
using UnityEngine.UI;
public class MyCarController : MonoBehaviour
{
    public WheelCollider[] wheelCollider;
    public Transform[] WheelsTransforms;
    public Parameter3D DefaultParameter;
    private Parameter3D _overrideParameter;
    private Rigidbody _rigidBody;
    public float Acceleration = 10;
    public float lowestSteerAtSpeed = 50f;
    public float CurrentSpeed;
    float newSideFriction;
    float newForwordFriction;
    float newSlipSideFriction;
    float newSlipForwordFriction;
    /// <summary>
    /// Cached world positions of the wheel meshes, indexed like WheelsTransforms.
    /// </summary>
    Vector3[] wheelCurrentPoition;
    private float decreaseInSpeed = 100f;
    private float handBrakeVale = 100000f;
    /// <summary>
    /// Returns the override when one is set and falls back to DefaultParameter otherwise.
    /// </summary>
    public Parameter3D parameter
    {
        get
        {
            return _overrideParameter ?? DefaultParameter;
        }
    }
    // Use this for initialization
    void Start()
    {
        wheelCurrentPoition = new Vector3[WheelsTransforms.Length];
        _rigidBody = GetComponent<Rigidbody>();
        // Moves the center of mass 0.9 units below the body origin in local space.
        _rigidBody.centerOfMass = new Vector3(0, -0.9f, 0);
        setPosition(WheelsTransforms);
        // Records wheel 1's friction stiffness as the baseline that is restored when the handbrake
        // is released, so it must run before the first FixedUpdate.
        initializeTyers();
    }

    private void FixedUpdate()
    {
        Controller();
        wheelPositionHandler();
        // Runs after Controller, so while braking its zero motor torque replaces the throttle set
        // earlier in the same step.
        handBrake();
    }
    void Update()
    {
        for (int i = 0; i < WheelsTransforms.Length; i++)
        {
            Transform wheel = WheelsTransforms[i];
            // Converts rpm to degrees per frame, for example 120 rpm at 0.02 s gives 2 rev/s × 360
            // × 0.02 = 14.4°.
            wheel.Rotate(wheelCollider[i].rpm / 60f * 360f * Time.deltaTime, 0f, 0f);
        }

        Vector3 currentAngle = WheelsTransforms[0].localEulerAngles;
        currentAngle.y = wheelCollider[0].steerAngle - WheelsTransforms[0].localEulerAngles.z;
        WheelsTransforms[0].localEulerAngles = currentAngle;

        Vector3 currentAngle1 = WheelsTransforms[1].localEulerAngles;
        currentAngle1.y = wheelCollider[1].steerAngle - WheelsTransforms[1].localEulerAngles.z;
        WheelsTransforms[1].localEulerAngles = currentAngle1;
    }

    private void Controller()
    {
        // Uses wheel circumference × rpm × 60 / 1000, which gives km/h when the radius is in
        // meters. For example, radius 0.5 and 100 rpm give 18.85, which rounds to 19.
        CurrentSpeed = 2 * Mathf.PI * wheelCollider[0].radius * wheelCollider[0].rpm * 60 / 1000;
        CurrentSpeed = Mathf.Round(CurrentSpeed);
        // Outside the allowed range the torque drops to zero rather than braking, so the car
        // coasts back into range.
        if (CurrentSpeed <= parameter.MaxSpeedFarword && CurrentSpeed >= parameter.MaxReversSpeed)
        {
            SpeedHandler((Acceleration * parameter.MoterTorque) * Input.GetAxis("Vertical"));
        }
        else
        {
            SpeedHandler(0);
        }
        float speedRatio = _rigidBody.velocity.magnitude / lowestSteerAtSpeed;
        // Lerp clamps the ratio to 0..1. At 25 m/s with lowestSteerAtSpeed 50 the angle sits
        // halfway between the two parameter angles, and from 50 m/s up it stays at
        // MaxSpeedSteerAngel.
        float steeringAngle = Mathf.Lerp(parameter.MinSpeedSteerAngel, parameter.MaxSpeedSteerAngel, speedRatio);
        // Adds the keyboard axis to the on-screen button flags, so pressing both can push the
        // factor past ±1.
        steeringAngle *= Input.GetAxis("Horizontal") + (UIController.isRight ? 1 : 0) - (UIController.isLeft ? 1 : 0);

        wheelCollider[0].steerAngle = steeringAngle;
        wheelCollider[1].steerAngle = steeringAngle;
    }
    public void wheelPositionHandler()
    {
        RaycastHit hitWheel;
        for (int i = 0; i < wheelCollider.Length; i++)
        {
            // Casts down only as far as a fully extended wheel can reach. A hit places the wheel
            // center one radius above the contact point, and a miss hangs the wheel at full
            // suspension travel.
            if (Physics.Raycast(wheelCollider[i].transform.position, Vector3.down, out hitWheel, wheelCollider[i].radius + wheelCollider[i].suspensionDistance))
            {
                wheelCurrentPoition[i] = hitWheel.point + wheelCollider[i].transform.up * wheelCollider[i].radius;
            }
            else
            {
                wheelCurrentPoition[i] = wheelCollider[i].transform.position - wheelCollider[i].transform.up * wheelCollider[i].suspensionDistance;
            }
            WheelsTransforms[i].position = wheelCurrentPoition[i];
        }
    }
    public void handBrake()
    {
        bool isHandBraking = Input.GetButton("Jump");
        if (isHandBraking)
        {
            brakeHandler(0, handBrakeVale);
            if (CurrentSpeed == 0)
            {
                foreach (WheelCollider wheel in wheelCollider)
                {
                    wheel.brakeTorque = handBrakeVale;
                }
            }
            setSlip(0.08f, 0.08f);

        }
        else
        {
            foreach (WheelCollider wheel in wheelCollider)
            {
                // Clears brake torque every step while the button is up, so braking comes only
                // from this method.
                wheel.brakeTorque = 0;
            }
            // Restores the baseline stiffness captured in initializeTyers.
            setSlip(newForwordFriction, newSideFriction);
        }

        setSlip(wheelCollider[1].forwardFriction.stiffness, wheelCollider[1].sidewaysFriction.stiffness);
    }
    void brakeHandler(float motorTorqueValue, float brakeTorqueValue)
    {
        foreach (WheelCollider wheel in wheelCollider)
        {
            wheel.motorTorque = motorTorqueValue;
            wheel.brakeTorque = brakeTorqueValue;
        }
    }

    void initializeTyers()
    {
        newForwordFriction = wheelCollider[1].forwardFriction.stiffness;
        newSideFriction = wheelCollider[1].sidewaysFriction.stiffness;
    }

    void setSlip(float currentFF, float currentSF)
    {
        foreach (WheelCollider wheel in wheelCollider)
        {
            // WheelFrictionCurve is a struct, so the edited copies must be assigned back to take
            // effect.
            WheelFrictionCurve sideWaysFriction = wheel.sidewaysFriction;
            WheelFrictionCurve forwordFriction = wheel.forwardFriction;
            sideWaysFriction.stiffness = currentSF;
            forwordFriction.stiffness = currentFF;
            wheel.sidewaysFriction = sideWaysFriction;
            wheel.forwardFriction = forwordFriction;
        }
    }

    void SpeedHandler(float speed)
    {
        foreach (WheelCollider wheel in wheelCollider)
        {
            wheel.motorTorque = speed;
        }
    }

    void setPosition(Transform[] wheels)
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            Debug.Log(wheels[i].position);
            wheelCurrentPoition[i] = wheels[i].position;
        }
    }
}
