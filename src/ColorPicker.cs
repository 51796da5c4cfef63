/*
 * Drives the team editor's UI controls. Sliders, toggles and input fields each call one of these
 * handlers, which writes the control's value into the editor's jersey or libero colour or into its
 * current player p, then refreshes previews or labels. Colour handlers work in hue, saturation and
 * brightness through HSBColor and convert to RGB for the three body preview images.
 * setValueByColor goes the other way: it moves the sliders to match a colour and then reapplies
 * it. The per-player handlers read the Slider, Toggle or InputField on their own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour {
    public Color color;
    public TeamEditor teameditor;

    public GameObject bodySolidColor;
    public GameObject bodyVerticalColor;
    public GameObject bodyHorizontalColor;
    public GameObject sliderColor;
    public GameObject sliderSaturation;
    public GameObject sliderLightness;
    /// <summary>
    /// When true, the picked colour goes to the libero colour instead of the jersey colour.
    /// </summary>
    public bool libero = false;
    /// <summary>
    /// Label formats: two decimals for metre values, one for agility and precision.
    /// </summary>
    readonly string specifier1 = "0.00";
    readonly string specifier2 = "0.0";

    // Use this for initialization
    void Start () {
        // Falls back to the scene object named TeamEditor when none was assigned in the Inspector.
        if (teameditor == null) {
            teameditor = GameObject.Find("TeamEditor").GetComponent<TeamEditor>();
        }
    }

    public void onChangeValueSetColor() {

		HSBColor selectedColorHsv = new HSBColor(
                0, 0, 0, 1
            );
		selectedColorHsv.h = sliderColor.GetComponent<Slider>().value;
		selectedColorHsv.s = sliderSaturation.GetComponent<Slider>().value;
		selectedColorHsv.b = sliderLightness.GetComponent<Slider>().value;

		Color selectedColorRgb = HSBColor.ToColor(selectedColorHsv);

		bodySolidColor.GetComponent<Image>().color = selectedColorRgb;
		bodyVerticalColor.GetComponent<Image>().color = selectedColorRgb;
		bodyHorizontalColor.GetComponent<Image>().color = selectedColorRgb;

        Debug.Log("new color: " + DbHelper.GetStringFromColorStatic(selectedColorRgb));
        if (libero) {
            teameditor.liberoColor = selectedColorRgb;
        } else {
            teameditor.jerseyColor = selectedColorRgb;
        }
    }

    /// <summary>
    /// za oranzni slajder u editoru
    /// </summary>
    public void ChangeSaturationSliderColor() {

        // Borrows red's saturation and brightness and swaps in the chosen hue, so the saturation
        // slider background shows that hue at full strength.
        HSBColor hsbc = HSBColor.FromColor(Color.red);
        hsbc.h = sliderColor.GetComponent<Slider>().value;

        Color c = HSBColor.ToColor(hsbc);

        sliderSaturation.transform.Find("Background").GetComponent<Image>().color = c;


    }

    public void setColor(float value) {
        float r = 0.33f;
        float g = 0.33f;
        float b = 0.33f;

        // Splits 0..1 into three bands. Each band blends two channels between 0.33 and 0.99 while
        // the third stays at 0.33. For example, 0 gives (0.99, 0.33, 0.33), 0.165 gives (0.66,
        // 0.66, 0.33) and 0.33 gives (0.33, 0.99, 0.33). Values above 1 match no band and stay
        // grey at 0.33.
        if (value <= 0.33f) {
            b = 0.33f;
            g = 0.33f + value / 0.33f * 0.66f;
            r = 0.33f + (1f - value / 0.33f) * 0.66f;

        }

        if (value > 0.33f && value <= 0.66f) {
            r = 0.33f;
            b = 0.33f + (value - 0.33f) / 0.33f * 0.66f;
            g = 0.33f + (1f - (value - 0.33f) / 0.33f) * 0.66f;

        }

        if (value > 0.66f && value <= 1f) {
            g = 0.33f;
            r = 0.33f + (value - 0.66f) / 0.33f * 0.66f;
            b = 0.33f + (1f - (value - 0.66f) / 0.33f) * 0.66f;

        }

        bodySolidColor.GetComponent<Image>().color = new Color(r, g, b, 1);
        bodyVerticalColor.GetComponent<Image>().color = new Color(r, g, b, 1);
        bodyHorizontalColor.GetComponent<Image>().color = new Color(r, g, b, 1);

        color = new Color(r, g, b, 1);
        // Hands the colour to the ColorPicker on the lightness slider, then reapplies that picker
        // with the current value of the object named SliderLighness.
        sliderLightness.GetComponent<ColorPicker>().color = color;
        sliderLightness.GetComponent<ColorPicker>().setLightness(GameObject.Find("SliderLighness").GetComponent<Slider>().value);
        sliderLightness.transform.Find("Background").GetComponent<Image>().color = color;    
    }

    public void setLightness(float value) {
    }

    public void setValueByColor(Color color) {
        float r = color.r;
        float g = color.g;
        float b = color.b;

        
		// Setting the slider values below may fire their change callbacks. onChangeValueSetColor
		// is then called explicitly, so the previews and the editor colour update either way.
		HSBColor inputColorHsv = HSBColor.FromColor(color);

        Debug.Log(inputColorHsv.h + " " + inputColorHsv.s + " " + inputColorHsv.b);


        sliderColor.GetComponent<Slider>().value = inputColorHsv.h;
        sliderSaturation.GetComponent<Slider>().value = inputColorHsv.s;
        sliderLightness.GetComponent<Slider>().value = inputColorHsv.b;

        onChangeValueSetColor();
    }

    public void setSkinColor() {
        // The cast truncates the slider value, so 2.7 becomes 2.
        teameditor.p.skin_color = (int)GetComponent<Slider>().value;
        Debug.Log((int)GetComponent<Slider>().value);

        teameditor.refreshPlayerEditor();
    }

    public void setHairColor() {
        teameditor.p.hair_color = (int)GetComponent<Slider>().value;
        Debug.Log((int)GetComponent<Slider>().value);

        teameditor.refreshPlayerEditor();
    }

    public void setLefty() {
        teameditor.p.lefty = GetComponent<Toggle>().isOn;
        teameditor.refreshPlayerEditor();
    }

    public void setHeight() {
        // A slider value of 195 becomes 1.95 and is shown as 1.95m in the label.
        teameditor.p.height = GetComponent<Slider>().value * 0.01f;
        transform.Find("Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("HeightLabel") + " " + teameditor.p.height.ToString(specifier1) + "m";

    }

    public void setSpike() {
        teameditor.p.spikeHeight = GetComponent<Slider>().value * 0.01f;
        transform.Find("Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SpikeLabel") + " " + teameditor.p.spikeHeight.ToString(specifier1) + "m";
    }

    public void setBlock() {
        teameditor.p.blockHeight = GetComponent<Slider>().value * 0.01f;
        transform.Find("Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("BlockLabel") + " " + teameditor.p.blockHeight.ToString(specifier1) + "m";
    }
    
    public void setAgility() {
        // A slider value of 7 becomes 0.7, shown with one decimal.
        teameditor.p.agility = GetComponent<Slider>().value * 0.1f;
        transform.Find("Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("AgilityLabel") + " " + teameditor.p.agility.ToString(specifier2);

    }

    public void setPrecision() {
        teameditor.p.precision = GetComponent<Slider>().value * 0.1f;
        transform.Find("Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("PrecisionLabel") + " " + teameditor.p.precision.ToString(specifier2);
    }

    public void setServePositionLeftRight() {
        float value = GetComponent<Slider>().value;
        // The slider value is mirrored around 9, so 3 sets the left position to 6 and 9 sets it to
        // 0.
        teameditor.p.SetServePositionLeft(9 - value);
    }

    public void setServePositionNearFar() {

        float value = GetComponent<Slider>().value;
        // The value is negated before storing, so slider 2 sets the back position to -2.
        teameditor.p.SetServePositionBack(value * -1);
    }

    public void setJumpServe(bool on) {

        // Jump serves hide the near/far slider and ground serves show it again; the selected
        // sprite marks the active choice.
        if (on) {
            teameditor.btnGroundServe.GetComponent<Image>().sprite = teameditor.deselectedButton;
            teameditor.btnJumpServe.GetComponent<Image>().sprite = teameditor.selectedButton;
            teameditor.sliderServePositionNearFar.SetActive(false);
            teameditor.p.serveType = Player.ServeType.JUMP;


        } else {
            teameditor.p.serveType = Player.ServeType.GROUND;
            teameditor.btnGroundServe.GetComponent<Image>().sprite = teameditor.selectedButton;
            teameditor.btnJumpServe.GetComponent<Image>().sprite = teameditor.deselectedButton;
            teameditor.sliderServePositionNearFar.SetActive(true);
        }
    }

    public void setName() {
        teameditor.p.short_name = transform.GetComponent<InputField>().text;
    }
}
