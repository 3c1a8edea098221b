/*
 * Shows a time as minutes, seconds and hundredths on a GUIText and flips its backing tab between
 * red and blue as the time nears zero; Awake rescales both through ToolBox for the device.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

    public GUIText self;
    public GUITexture back;

    public Texture tabRed;
    public Texture tabBlue;
    private bool red = false;

    float count = 5;

    void Awake() {
        setDevice();
    }

    public void setTime (float time) {
        
        float minutes = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time - minutes * 60);
        // 65.37 shows as 01'05"37.
        float hundredths = Mathf.Floor((time - Mathf.Floor(time)) * 100);

        string fMinutes = minutes.ToString();
        string fSeconds = seconds.ToString();
        string fHundredths = hundredths.ToString();

        if (minutes < 10) {
            fMinutes = "0" + minutes;
        }
        if (seconds < 10) {
            fSeconds = "0" + seconds;
        }
        if (hundredths < 10) {
            fHundredths = "0" + hundredths;
        }

        self.text = fMinutes + "'" + fSeconds + "\"" + fHundredths;

        // count starts at 5 and is divided by 1.2 after each flip, so flips come at 5, about 4.17,
        // 3.47, 2.89 seconds and so on, quickening toward zero.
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
