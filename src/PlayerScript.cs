/*
 * Drives a mouse-steered underwater craft through its Rigidbody and runs the naming of discovered
 * animals. Update turns the scroll wheel into a throttle and mouse movement into yaw and pitch
 * inputs, and FixedUpdate applies these as force and torque. Space casts a ray from the screen
 * centre. A tagged hit pauses time and opens the name dropdown, whose NameSelection callback
 * records the result, flags matching acts dead, resumes time and schedules KillAct, which hides
 * those acts and decides whether the game ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    //  Globals

    Rigidbody RB;

    public Camera playerCamera;
    public Dropdown nameDropdown;

    const float MAX_DEPTH = 300f;
    const float DEPTH_SF = 4.6875f;
    public Text DepthText;

    //  Throttle

    const float MAX_FORWARD = 1f;
    const float MAX_REVERSE = -0.5f;
    const float WHEEL_SF = 1.0f;
    float throttleInput;

    const float MAX_FORCE = 200f;
    float force;
    
    public Slider throttleSlider;

    //  Torque
    float torqueInput;
    float torque;
    const float TORQUE_SF = -2f;

    //  Pitch
    float pitchInput;
    float pitch;
    const float PITCH_SF = 2f;
    const float MAX_PITCH = 30f;
    const float MIN_PITCH = 330f;

    public Slider pitchSlider;

    //  Discovery

    public Text commText;

    ActMasterScript AMS;
    GameMasterScript GMS;
    int hitIndex;


    void Awake()
    {
        AMS = FindObjectOfType<ActMasterScript>();
        GMS = FindObjectOfType<GameMasterScript>();

        RB = GetComponent<Rigidbody>();
        commText.text = string.Empty;
    }


    void Update()
    {

        if (Global.DoNotRun) return;

        // Depth scales height and counts down from 300, so y = 64 shows 0 and y = 0 shows 300.
        DepthText.text = (MAX_DEPTH - transform.position.y * DEPTH_SF).ToString("F0");

        float WheelValue = Input.GetAxis("Mouse ScrollWheel") * WHEEL_SF;
        // Reverse moves at half the wheel rate and stops taking input once at or below
        // MAX_REVERSE, while forward stops taking input once at or above MAX_FORWARD.
        if (WheelValue > 0)
        {
            if (throttleInput < MAX_FORWARD) throttleInput += WheelValue;
        }
        else if (WheelValue < 0)
        {
            if (throttleInput > MAX_REVERSE) throttleInput += WheelValue * 0.5f;
        }
        throttleSlider.value = throttleInput;

        torqueInput = -Input.GetAxis("Mouse X");
        pitchInput = -Input.GetAxis("Mouse Y");

        if (Input.GetKeyDown(KeyCode.Space)) IdentifyGroup();

    }


    void FixedUpdate()
    {

        if (Global.DoNotRun) return;

        // Clearing the z Euler angle on every physics step cancels any roll, so the craft stays
        // level from side to side.
        Vector3 LocalRotation = transform.eulerAngles;
        LocalRotation.z = 0f;
        transform.eulerAngles = LocalRotation;

        // Throttle:
        force = throttleInput * MAX_FORCE;
        RB.AddForce(transform.forward * force);

        // Torque:
        torque = torqueInput * TORQUE_SF;
        RB.AddTorque(transform.up * torque);

        // Pitch:
        pitch = 0f;

        float xAngle = transform.eulerAngles.x;
        // The slider shows pitch as a signed angle: x = 10 gives -10, and x = 350 gives 10.
        if (xAngle < 180) pitchSlider.value = -xAngle;
        else pitchSlider.value = 360f - xAngle;

        // Beyond 30 degrees either way, input that would pitch further out is dropped by returning
        // before the pitch torque is applied, while input back toward level still applies.
        if (xAngle > MAX_PITCH && xAngle < MIN_PITCH)
        {
            if (xAngle < 180)
            {
                if (pitchInput > 0) return;
            }
            else if (xAngle > 180)
            {
                if (pitchInput < 0) return;
            }
        }

        pitch = pitchInput * PITCH_SF;
        RB.AddTorque(transform.right * pitch);

    }


    void IdentifyGroup()
    {
        RaycastHit hit;
        Ray ray = playerCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        if (Physics.Raycast(ray, out hit, MAX_PITCH))
        {
            for (int i = 0; i < AMS.ActPrefabs.Count; i++)
            {
                // A collider's tag must equal a prefab's animalName, and the first match sets
                // hitIndex, stops time and shows the cursor for the dropdown.
                if (hit.collider.tag == AMS.ActPrefabs[i].animalName)
                {
                    hitIndex = i;
                    nameDropdown.gameObject.SetActive(true);
                    Time.timeScale = 0f;
                    Cursor.visible = true;
                    break;
                }
            }
        }
    }


    public void NameSelection(int index)
    {
        // Dropdown options are offset by one from ActPrefabs, so option 3 names prefab 2 and
        // option 0 matches none.
        if (nameDropdown.value - 1 == hitIndex)
        {
            AMS.ActPrefabs[hitIndex].state = ActMasterScript.enumState.NAMED;
            AMS.ActPrefabs[hitIndex].image.sprite = AMS.ActPrefabs[hitIndex].named;
            commText.text = AMS.ActPrefabs[hitIndex].animalName + " Discovered and Correctly Named.";

        }
        else
        {
            AMS.ActPrefabs[hitIndex].state = ActMasterScript.enumState.DISCOVERED;
            AMS.ActPrefabs[hitIndex].image.sprite = AMS.ActPrefabs[hitIndex].discovered;
            commText.text = AMS.ActPrefabs[hitIndex].animalName + " Discovered.";
        }

        Invoke("ClearComm", 5f);


        // Every live act of the hit kind is flagged dead; KillAct hides every act so flagged.
        for (int i = 0; i < Global.Acts.Count; i++)
        {
            if (Global.Acts[i].iAct == hitIndex)
            {
                Global.Acts[i].AAS.ActDead = true;
            }
        }
        // KillAct runs once this method has restored timeScale to 1, because Invoke waits on
        // scaled time.
        Invoke("KillAct", 0.1f);

        nameDropdown.gameObject.SetActive(false);
        Time.timeScale = 1f;
        Cursor.visible = false;
    }


    void KillAct()
    {
        for (int i = 0; i < Global.Acts.Count; i++)
        {
            if (Global.Acts[i].AAS.ActDead) Global.Acts[i].ActGO.SetActive(false);
        }

        // The scan stops at the first DEAD prefab. If there is none, the game is won only when no
        // prefab was left merely DISCOVERED, and is otherwise COMPLETE.
        bool AllDiscovered = true;
        bool AnyDead = false;

        //  Game Ended Due To Discovered Acts:

        for (int i =0; i < AMS.ActPrefabs.Count; i++)
        {
            if (AMS.ActPrefabs[i].state == ActMasterScript.enumState.DEAD)
            {
                AnyDead = true;
                break;
            }
            if (AMS.ActPrefabs[i].state == ActMasterScript.enumState.DISCOVERED) AllDiscovered = false;
        }

        if (!AnyDead)
        {
            if (AllDiscovered) GMS.EndGame(Global.enumEndGame.WIN);
            else GMS.EndGame(Global.enumEndGame.COMPLETE);
            return;
        }

        // Game Ended Due To Last Individual:

        //  Independent Acts:
        for (int i = 0; i < Global.Acts.Count; i++)
        {
            // Some prefab is DEAD, so the session ends only after every act instance is flagged
            // dead.
            if (!Global.Acts[i].AAS.ActDead) return;
        }

        GMS.EndGame(Global.enumEndGame.SESSION);
    }


    void ClearComm()
    {
        commText.text = string.Empty;
    }

}
