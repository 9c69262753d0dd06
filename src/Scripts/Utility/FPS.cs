using UnityEngine;

/// <summary>
/// Displays an FPS counter.
/// Change the interval variable to display the FPS for a longer or shorter period of time.
/// Assign the Compact boolean to do what you guess it does.
/// The textMesh member is optional. If you attach this script to a TextMesh object, the script will find
/// the TextMesh and display on that. Or you can assign your own specific TextMesh instead if you prefer.
/// 
/// This will GC alloc at least 32 bytes per update interval.
/// </summary>
public class FPS : MonoBehaviour
{
    public TextMesh textMesh;
    public float updateInterval = 0.5f;
    public float stallTime = 0.1f;
    public float stallDisplayDuration = 1f;
    public int WarningFPS = 25;
    public int CriticalFPS = 15;
    public bool Compact = false;
    public Color Normal = Color.white;
    public Color Warning = Color.yellow;
    public Color Critical = Color.red;
    float accum = 0;
    int frames = 0;
    float timeleft;
    float stall = 0.0f;
    float stallCountdown = 0.0f;
    float slowest = 0.0f;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (textMesh == null)
        {
            textMesh = GetComponent<TextMesh>();

            if (textMesh == null)
            {
                Debug.LogWarning("TextMesh required for class FPS, none found");
                // Disables the whole GameObject, so Update never runs with a null textMesh.
                gameObject.SetActive(false);
                return;
            }          
        }

        timeleft = updateInterval;
    }

    void Update()
    {
        // A zero deltaTime would divide by zero below.
        if (Time.deltaTime == 0f) return; // paused: no time passed, no frame rate
        // deltaTime is scaled, so the interval stretches in real time when timeScale is below 1.
        timeleft -= Time.deltaTime;
        // Dividing timeScale by the scaled deltaTime gives the real frame rate. At timeScale 0.5,
        // a 0.02 s real frame has deltaTime 0.01, and 0.5/0.01 = 50. The result is the mean of
        // per-frame rates, not frames over elapsed time.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // A frame longer than stallTime is held as a stall for stallDisplayDuration. A duration of
        // 0 turns stall tracking off.
        if (stallDisplayDuration > 0.0f && Time.deltaTime > stallTime)
        {
            stall = Time.deltaTime;
            stallCountdown = stallDisplayDuration;
        }
        else if (stallCountdown > 0.0f)
        {
            stallCountdown -= Time.deltaTime;
            if (stallCountdown <= 0.0f)
            {
                stallCountdown = 0.0f;
                stall = 0.0f;
            }
        }

        // Reset at the end of each interval, so this is the slowest frame of the current interval
        // only.
        if (Time.deltaTime > slowest)
        {
            slowest = Time.deltaTime;
        }


        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            var fps = accum / frames;

            if (Compact)
            {
                textMesh.text = string.Format("{0:F2} FPS", fps);
            }
            else if(stall > 0.0f)
            {
                textMesh.text = string.Format("{0:F2} FPS STALL!! {1:F4} seconds", fps, stall);

            }
            else
            {
                textMesh.text = string.Format("{0:F2} FPS slowest {1:F4}", fps, slowest);            }

                    
            // A stall forces Critical even in Compact mode, which does not print the stall.
            if (fps < CriticalFPS || stall != 0.0f)
            {
                textMesh.color = Critical;
            }
            else if (fps < WarningFPS)
            {
                textMesh.color = Warning;
            }
            else
            {
                textMesh.color = Normal;
            }

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
            slowest = 0.0f;            
        }
    }
}
