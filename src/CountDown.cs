using UnityEngine;

public class CountDown : MonoBehaviour {

    public GUIText self;
    public GUITexture back;

    public Texture tabRed;
    public Texture tabBlue;
    private bool red = false;

    /// <summary>
    /// Threshold in seconds for the next flash; it shrinks by 1.2 after each flash, so flashes come
    /// at 5, about 4.17, then 3.47 and ever closer.
    /// </summary>
    float count = 5;

    void Awake() {
        setDevice();
    }

    public void setTime (float time) {
        
        float minutes = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time - minutes * 60);
        // Hundredths, not milliseconds: 65.37 shows as 01'05"37.
        float millis = Mathf.Floor((time - Mathf.Floor(time)) * 100);

        string fMinutes = minutes.ToString();
        string fSeconds = seconds.ToString();
        string fMillis = millis.ToString();

        if (minutes < 10) {
            fMinutes = "0" + minutes;
        }
        if (seconds < 10) {
            fSeconds = "0" + seconds;
        }
        if (millis < 10) {
            fMillis = "0" + millis;
        }

        self.text = fMinutes + "'" + fSeconds + "\"" + fMillis;

        // At most one toggle happens per call, so several crossed thresholds in one frame are
        // worked off over the following calls.
        if (time <= count) {
            if (red) {
                back.texture = tabBlue;
                red = false;
            }
            else {
                back.texture = tabRed;
                red = true;
            }
            count = count / 1.2f;
        }

    }

    public void DestroyMe()  {
        self.text = "FAILED";
        back.texture = tabRed;
    }

    void setDevice() {
        float device = ToolBox.SetDevice();
        back = ToolBox.DrinkMe(back, device);
        self = ToolBox.ScaleFont(self, device);
    }

}
