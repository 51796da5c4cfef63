/*
 * Drives a team-editing screen. It loads one team from the list that `Team.GetTeamsList` returns
 * and shows it across three tabbed pages: info, libero and players. A per-player editor panel and
 * a jersey-type chooser sit on top of those pages. `Start` picks the team, fills the jersey
 * preview icons and colour pickers through `InitalizeTeamEditor`, and then opens the info page.
 * `team` and `p` are the state shared by every method here. `p` is the player currently open in
 * the editor, and `refreshPlayerEditor` reads it. Nearly every method checks `team.IsEditable()`
 * to decide whether controls accept input, and `SaveTeam` writes to the database only after the
 * user confirms a yes/no dialog. `Close` leaves the screen by loading a scene chosen from
 * `GameControl.control.teamEditorCaller`.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using SmartLocalization;

public class TeamEditor : MonoBehaviour
{
    /// <summary>
    /// The team being edited. `Start` assigns it, and every display and save method reads or writes
    /// it directly.
    /// </summary>
    public Team team;
    /// <summary>
    /// Body sprites for jersey types 1, 2 and 3. They are used by `SetJerseyType`,
    /// `InitalizePlayerDisplay` and `intalizePlayerEditor`.
    /// </summary>
    public Sprite bodySolid, bodyVertical, bodyHorizontal;

    /// <summary>
    /// The last jersey type passed to `SetJerseyType`. `SaveTeam` copies it back into
    /// `team.jersey_type`.
    /// </summary>
    public int jerseyType;
    public Color jerseyColor;
    public Color liberoColor;

    /// <summary>
    /// Sprites that mark the active tab or serve button versus the inactive ones.
    /// </summary>
    public Sprite selectedButton, deselectedButton;

    public Button btnInfo;
    public Button btnLibero;
    public Button btnPlayers;
    public Button btnSave;
    public Button btnJumpServe;
    public Button btnGroundServe;

    public GameObject panelInfo;
    public GameObject panelLibero;
    public GameObject panelPlayers;
    public GameObject playerEditor;

    public GameObject panelButtons;
    public GameObject panelJerseyType;

    /// <summary>
    /// Preview icons for the team. `SetColor` tints `playerIcon` with `jersey_color` and
    /// `liberoIcon` with `libero_color`, and both get the same jersey type.
    /// </summary>
    public GameObject playerIcon;
    public GameObject liberoIcon;

    /// <summary>
    /// The edit and disabled objects come in pairs: `InitializeTeamInfo` shows the input field when
    /// the team is editable and the read-only text otherwise.
    /// </summary>
    public GameObject teamNameEdit;
    public GameObject teamNameDisabled;
    public GameObject teamShortNameEdit;
    public GameObject teamShortNameDisabled;


    /// <summary>
    /// Button that opens the jersey-type chooser. Its child `Text` shows the localized name of the
    /// current jersey type.
    /// </summary>
    public GameObject teamJerseyType;
    /// <summary>
    /// Colour-picker objects. Each must carry a `ColorPicker` component, which `SetColor` reads.
    /// </summary>
    public GameObject sliderColor;
    public GameObject liberoSliderColor;
    public GameObject sliderServePositionNearFar;

    /// <summary>
    /// Container whose children are named `Player1`, `Player2` and so on, one per roster entry, and
    /// filled by `InitalizePlayerDisplay`.
    /// </summary>
    public GameObject playersPanel;

    /// <summary>
    /// Player shown in the player editor. `intalizePlayerEditor` sets it and `refreshPlayerEditor`
    /// reads it.
    /// </summary>
    public Player p;

    public DialogOk dialogOk;
    public DialogYesNo dialogYesNo;

    // Start is called before the first frame update
    void Start()
    {

        
        // The team is resolved by id from this list rather than passed in, so the requested id
        // must match an entry to be edited.
        List<Team> teams = Team.GetTeamsList(true);

        bool requestedTeamFound = false;

        foreach (Team t in teams)
        {
            if (t.id == GameControl.control.teamToEditId)
            {
                team = t;
                requestedTeamFound = true;
                break;
            }
        }
        // When `teamToEditId` matches no team, the team with id 1 is used instead. If that one is
        // missing as well, `team` keeps whatever value it already had.
        if (!requestedTeamFound)
        {
            foreach (Team t in teams)
            {
                if (t.id == 1)
                {
                    team = t;
                    break;
                }
            }
        }
        // The icons and colour pickers have to be filled before the save button state and the info
        // page are shown.
        InitalizeTeamEditor();

        if (team.IsEditable())
        {
            btnSave.interactable = true;
        }
        else
        {
            btnSave.interactable = false;
            // A non-editable team still opens, but as a read-only preview with saving disabled and
            // a notice shown once.
            ShowMessage(LanguageManager.Instance.GetTextValue("PreviewMode"),
                LanguageManager.Instance.GetTextValue("EditTeamPurchase"));
        }

        ShowInfoPage();
    }

    public void Update()
    {
        // Escape first closes the jersey chooser if it is open; only a second press leaves the
        // screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (panelJerseyType.activeSelf)
            {
                CloseJerseyTypePanel();
            }
            else
            {
                //Close Page
                Close();
            }
        }
    }

    /// <summary>
    /// Each tab method highlights one of the three tab buttons, shows the matching panel and hides
    /// the other two. It also hides the player editor, so switching tabs always backs out of an
    /// open player.
    /// </summary>
    public void ShowInfoPage()
    {
        btnInfo.GetComponent<Image>().sprite = selectedButton;
        btnLibero.GetComponent<Image>().sprite = deselectedButton;
        btnPlayers.GetComponent<Image>().sprite = deselectedButton;
        panelInfo.SetActive(true);
        panelLibero.SetActive(false);
        panelPlayers.SetActive(false);
        playerEditor.SetActive(false);
    }

    public void ShowLiberoPage()
    {
        btnInfo.GetComponent<Image>().sprite = deselectedButton;
        btnLibero.GetComponent<Image>().sprite = selectedButton;
        btnPlayers.GetComponent<Image>().sprite = deselectedButton;

        panelInfo.SetActive(false);
        panelLibero.SetActive(true);
        panelPlayers.SetActive(false);
        playerEditor.SetActive(false);
    }

    public void ShowPlayersPage()
    {
        // The player rows are rebuilt each time this tab opens, so a jersey type chosen on the
        // info page since the last visit shows up here.
        InitalizePlayerDisplay();
        btnInfo.GetComponent<Image>().sprite = deselectedButton;
        btnLibero.GetComponent<Image>().sprite = deselectedButton;
        btnPlayers.GetComponent<Image>().sprite = selectedButton;

        panelInfo.SetActive(false);
        panelLibero.SetActive(false);
        panelPlayers.SetActive(true);
        playerEditor.SetActive(false);
    }

    /// <summary>
    /// Runs once from `Start`. It sets up the name fields and applies the stored jersey type and
    /// both colours to the two preview icons and their colour pickers.
    /// </summary>
    public void InitalizeTeamEditor()
    {


        Debug.Log(team.name);

        InitializeTeamInfo();
        // Both `SetJerseyType` calls write the same jersey-type label. The second call only
        // changes which icon is updated.
        SetJerseyType(team.jersey_type, playerIcon);
        SetJerseyType(team.jersey_type, liberoIcon);
        SetColor(playerIcon, team.jersey_color, sliderColor);
        SetColor(liberoIcon, team.libero_color, liberoSliderColor);
    }

    /// <summary>
    /// The editable branch shows input fields prefilled with the names and enables the jersey
    /// button. The read-only branch copies the names into the child `Text` of the disabled objects.
    /// </summary>
    public void InitializeTeamInfo()
    {
        if (team.IsEditable())
        {
            teamNameEdit.SetActive(true);
            teamShortNameEdit.SetActive(true);
            teamNameEdit.GetComponent<InputField>().text = team.name;
            teamShortNameEdit.GetComponent<InputField>().text = team.short_name;
            teamNameDisabled.SetActive(false);
            teamShortNameDisabled.SetActive(false);
            teamJerseyType.GetComponent<Button>().interactable = true;
        }
        else
        {
            teamNameEdit.SetActive(false);
            teamShortNameEdit.SetActive(false);
            teamNameDisabled.SetActive(true);
            teamShortNameDisabled.SetActive(true);

            teamNameDisabled.transform.Find("Text").GetComponent<Text>().text = team.name;
            teamShortNameDisabled.transform.Find("Text").GetComponent<Text>().text = team.short_name;
            teamJerseyType.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Type 1 is solid, 2 is vertical stripes and 3 is horizontal stripes. Each case swaps the body
    /// sprite, enables exactly one of the three colour overlays and writes the localized type name.
    /// Any other value leaves the icon and label as they were, but it is still stored in the
    /// `jerseyType` field.
    /// </summary>
    public void SetJerseyType(int jerseyType, GameObject icon)
    {
        if (jerseyType == 1)
        {
            icon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodySolid;
            icon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = true;
            icon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = false;
            icon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = false;
            teamJerseyType.transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SolidColor");
        }
        else if (jerseyType == 2)
        {
            icon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodyVertical;
            icon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = false;
            icon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = true;
            icon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = false;
            teamJerseyType.transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("VerticalStripes");
        }
        else if (jerseyType == 3)
        {
            icon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodyHorizontal;
            icon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = false;
            icon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = false;
            icon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = true;
            teamJerseyType.transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("HorizontalStripes");
        }
        this.jerseyType = jerseyType;
    }

    /// <summary>
    /// All three overlays are tinted, not just the visible one, so a later jersey-type change keeps
    /// the chosen colour without calling this again.
    /// </summary>
    public void SetColor(GameObject icon, Color color, GameObject slColor)
    {
        icon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().color = color;
        icon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().color = color;
        icon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().color = color;
        // Moves the picker's sliders to match the given colour, so the picker starts from the
        // stored value.
        slColor.GetComponent<ColorPicker>().setValueByColor(color);


        // For a read-only team, the hue, lightness and saturation sliders are locked so the
        // previewed colour cannot be changed.
        if (!team.IsEditable())
        {
            slColor.GetComponent<ColorPicker>().sliderColor.GetComponent<Slider>().interactable = false;
            slColor.GetComponent<ColorPicker>().sliderLightness.GetComponent<Slider>().interactable = false;
            slColor.GetComponent<ColorPicker>().sliderSaturation.GetComponent<Slider>().interactable = false;
        }
        else
        {


        }
    }

    /// <summary>
    /// Fills one row per player, in roster order, into the children `Player1`, `Player2` and so on.
    /// Each row needs a matching child, so the panel must have at least as many rows as the team
    /// has players.
    /// </summary>
    public void InitalizePlayerDisplay()
    {

        int i = 0;



        string formatText = "0.00";

        // The loop variable `p` shadows the `p` field, so building the rows does not change which
        // player the editor shows.
        foreach (Player p in team.players)
        {
            // `i` is incremented before the lookup, so the first player goes to `Player1`, not
            // `Player0`.
            i++;
            GameObject playerDisplay = playersPanel.transform.Find("Player" + i).gameObject;

            // Each row's Edit button keeps its own player. `intalizePlayerEditor` later receives
            // that button and reads the player back from it.
            playerDisplay.transform.Find("Edit").GetComponent<PlayerEditorButton>().player = p;
            GameObject playerLabels = playerDisplay.transform.Find("Labels").gameObject;


            // The long name with spaces removed is used as a localization key. For example,
            // "Player One" looks up "PlayerOne", and the localized result follows the team name.
            string name = p.long_name.Replace(" ", string.Empty);
            // A left-handed player gets " (L)" appended after the short name.
            string lefty = (p.lefty == true ? " (L)" : string.Empty);

            playerLabels.transform.Find("Name").GetComponent<Text>().text = team.name + " " + LanguageManager.Instance.GetTextValue(name) + " - " + p.short_name + lefty;
            // The "0.00" format shows every stat with two decimals. For example, an agility of 0.7
            // reads "0.70".
            playerLabels.transform.Find("Agility").GetComponent<Text>().text = p.agility.ToString(formatText);
            playerLabels.transform.Find("Precision").GetComponent<Text>().text = p.precision.ToString(formatText);
            playerLabels.transform.Find("Block").GetComponent<Text>().text = p.blockHeight.ToString(formatText);
            playerLabels.transform.Find("Spike").GetComponent<Text>().text = p.spikeHeight.ToString(formatText);
            playerLabels.transform.Find("Height").GetComponent<Text>().text = p.height.ToString(formatText);

            // The libero row shows "-" for serve. Every other player shows the localized serve
            // type, with the first letter upper-case and the rest lower-case; for example, "JUMP"
            // becomes "Jump".
            if (p.positionId != Team.POSITION_ID_LIBERO)
            {
                string serveTypeEn = p.serveType.ToString();
                string serveTypeLabel = LanguageManager.Instance.GetTextValue(p.serveType.ToString()).Substring(0, 1).ToUpper() + LanguageManager.Instance.GetTextValue(p.serveType.ToString()).Substring(1).ToLower();
                playerLabels.transform.Find("Serve").GetComponent<Text>().text = serveTypeLabel;
            }
            else
            {
                playerLabels.transform.Find("Serve").GetComponent<Text>().text = "-";
            }




            // This local `playerIcon` belongs to the row and hides the field of the same name, so
            // the team preview icon is not touched here.
            GameObject playerIcon = playerDisplay.transform.Find("PlayerIcon").gameObject;

            playerIcon.transform.Find("Skin").gameObject.GetComponent<Image>().color = p.GetSkinColor();
            playerIcon.transform.Find("Hair").gameObject.GetComponent<Image>().color = p.GetHairColor();

            // Same three-way jersey switch as `SetJerseyType`. Only the visible overlay is tinted:
            // the libero gets `libero_color` and everyone else gets `jersey_color`. A jersey type
            // outside 1 to 3 leaves the row's body unchanged.
            if (team.jersey_type == 1)
            {
                playerIcon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodySolid;
                playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = true;
                playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = false;
                playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = false;
                if (p.positionId == Team.POSITION_ID_LIBERO)
                {
                    playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().color = team.libero_color;
                }
                else
                {
                    playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().color = team.jersey_color;
                }

            }
            else if (team.jersey_type == 2)
            {
                playerIcon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodyVertical;
                playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = false;
                playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = true;
                playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = false;
                if (p.positionId == Team.POSITION_ID_LIBERO)
                {
                    playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().color = team.libero_color;
                }
                else
                {
                    playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().color = team.jersey_color;
                }
            }
            else if (team.jersey_type == 3)
            {
                playerIcon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodyHorizontal;
                playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = false;
                playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = false;
                playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = true;
                if (p.positionId == Team.POSITION_ID_LIBERO)
                {
                    playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().color = team.libero_color;
                }
                else
                {
                    playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().color = team.jersey_color;
                }
            }



        }
    }

    public void initalizeDressDisplay()
    {




    }

    /// <summary>
    /// Replaces the players list with the editor for the player held by the clicked row button, and
    /// loads that player into `p`. The method sets the icon, name, sliders and serve controls, and
    /// then applies the editable or read-only state.
    /// </summary>
    public void intalizePlayerEditor(PlayerEditorButton playerEditorButton)
    {
        panelPlayers.SetActive(false);
        playerEditor.SetActive(true);

        p = playerEditorButton.player;

        GameObject playerIcon = playerEditor.transform.Find("PlayerIcon").gameObject;

        playerIcon.transform.Find("Skin").gameObject.GetComponent<Image>().color = p.GetSkinColor();
        playerIcon.transform.Find("Hair").gameObject.GetComponent<Image>().color = p.GetHairColor();
        // Builds the player icon with the same jersey switch used for the roster rows, colouring
        // the libero with `libero_color`.
        if (team.jersey_type == 1)
        {
            playerIcon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodySolid;
            playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = true;
            playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = false;
            playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = false;
            if (p.positionId == Team.POSITION_ID_LIBERO)
            {
                playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().color = team.libero_color;
            }
            else
            {
                playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().color = team.jersey_color;
            }
        }
        else if (team.jersey_type == 2)
        {
            playerIcon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodyVertical;
            playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = false;
            playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = true;
            playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = false;
            if (p.positionId == Team.POSITION_ID_LIBERO)
            {
                playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().color = team.libero_color;
            }
            else
            {
                playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().color = team.jersey_color;
            }
        }
        else if (team.jersey_type == 3)
        {
            playerIcon.transform.Find("Body").gameObject.GetComponent<Image>().sprite = bodyHorizontal;
            playerIcon.transform.Find("BodyVerticalColor").gameObject.GetComponent<Image>().enabled = false;
            playerIcon.transform.Find("BodySolidColor").gameObject.GetComponent<Image>().enabled = false;
            playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().enabled = true;
            if (p.positionId == Team.POSITION_ID_LIBERO)
            {
                playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().color = team.libero_color;
            }
            else
            {
                playerIcon.transform.Find("BodyHorizontalColor").gameObject.GetComponent<Image>().color = team.jersey_color;
            }
        }


        string name = p.long_name.Replace(" ", string.Empty);
        // The heading uses the player's own `team` reference, not the editor's `team` field,
        // together with the localized key built from the space-stripped long name.
        playerEditor.transform.Find("PanelSliders").Find("PlayerName").GetComponent<Text>().text = p.team.name + " " + LanguageManager.Instance.GetTextValue(name);

        // Slider values are the stats divided by a step. Heights use 0.01, so a height of 1.85
        // gives a slider value of 185. Agility and precision use 0.1, so 0.7 gives 7.
        playerEditor.transform.Find("PanelSliders").Find("SliderHeight").GetComponent<Slider>().value = p.height / 0.01f;
        playerEditor.transform.Find("PanelSliders").Find("SliderSpike").GetComponent<Slider>().value = p.spikeHeight / 0.01f;
        playerEditor.transform.Find("PanelSliders").Find("SliderBlock").GetComponent<Slider>().value = p.blockHeight / 0.01f;
        playerEditor.transform.Find("PanelSliders").Find("SliderAgility").GetComponent<Slider>().value = p.agility / 0.1f;
        playerEditor.transform.Find("PanelSliders").Find("SliderPrecision").GetComponent<Slider>().value = p.precision / 0.1f;
        // Skin and hair sliders take the stored colour indexes directly; `GetSkinColor` and
        // `GetHairColor` turn them into colours for the icon.
        playerEditor.transform.Find("PanelSliders").Find("SliderSkinColor").GetComponent<Slider>().value = p.skin_color;
        playerEditor.transform.Find("PanelSliders").Find("SliderHairColor").GetComponent<Slider>().value = p.hair_color;
        playerEditor.transform.Find("PanelSliders").Find("ToggleLefty").GetComponent<Toggle>().isOn = p.lefty;

        // Only non-libero players get serve controls. For the libero, the serve labels, both
        // position sliders and both serve buttons are hidden.
        if (p.positionId != Team.POSITION_ID_LIBERO)
        {
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionLeftRight").gameObject.SetActive(true);
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionNearFar").gameObject.SetActive(true);
            playerEditor.transform.Find("PanelSliders").Find("LabelServePosition").gameObject.SetActive(true);
            playerEditor.transform.Find("PanelSliders").Find("LabelServe").gameObject.SetActive(true);
            playerEditor.transform.Find("PanelSliders").Find("BtnJump").gameObject.SetActive(true);
            playerEditor.transform.Find("PanelSliders").Find("BtnGround").gameObject.SetActive(true);
            // The left-right slider is mirrored: a value of 3 from `getServePositionLeft` shows as
            // 9 - 3 = 6.
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionLeftRight").GetComponent<Slider>().value = 9 - p.getServePositionLeft();
            // The near-far slider is negated, so 2 from `getServePositionBack` shows as -2.
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionNearFar").GetComponent<Slider>().value = -1 * p.getServePositionBack();
            // The near/far position only applies to ground serves, so it is hidden for jump
            // serves. It is activated just above and this overrides it.
            if (p.serveType == Player.ServeType.JUMP)
            {
                playerEditor.transform.Find("PanelSliders").Find("SliderServePositionNearFar").gameObject.SetActive(false);
            }
            else
            {
                playerEditor.transform.Find("PanelSliders").Find("SliderServePositionNearFar").gameObject.SetActive(true);
            }
        }
        else
        {
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionLeftRight").gameObject.SetActive(false);
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionNearFar").gameObject.SetActive(false);
            playerEditor.transform.Find("PanelSliders").Find("LabelServePosition").gameObject.SetActive(false);
            playerEditor.transform.Find("PanelSliders").Find("LabelServe").gameObject.SetActive(false);
            playerEditor.transform.Find("PanelSliders").Find("BtnJump").gameObject.SetActive(false);
            playerEditor.transform.Find("PanelSliders").Find("BtnGround").gameObject.SetActive(false);

        }

        // For a read-only team, the short name is shown as plain text, and every slider and both
        // serve buttons are made non-interactive. This includes the serve sliders that are hidden
        // for the libero.
        if (!team.IsEditable())
        {
            playerEditor.transform.Find("PanelSliders").Find("DisabledShortName").gameObject.SetActive(true);
            playerEditor.transform.Find("PanelSliders").Find("EditShortName").gameObject.SetActive(false);


            playerEditor.transform.Find("PanelSliders").Find("DisabledShortName").transform.Find("Text").GetComponent<Text>().text = p.short_name;
            playerEditor.transform.Find("PanelSliders").Find("SliderHeight").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderSpike").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderBlock").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderAgility").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderPrecision").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderSkinColor").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderHairColor").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionLeftRight").GetComponent<Slider>().interactable = false;
            playerEditor.transform.Find("PanelSliders").Find("SliderServePositionNearFar").GetComponent<Slider>().interactable = false;

            btnGroundServe.GetComponent<Button>().interactable = false;
            btnJumpServe.GetComponent<Button>().interactable = false;

        }

        // For an editable team, the short name goes into the input field and the serve button for
        // the player's current serve type is highlighted; any type other than GROUND highlights
        // jump.
        if (team.IsEditable())
        {
            playerEditor.transform.Find("PanelSliders").Find("DisabledShortName").gameObject.SetActive(false);
            playerEditor.transform.Find("PanelSliders").Find("EditShortName").gameObject.SetActive(true);


            playerEditor.transform.Find("PanelSliders").Find("EditShortName").GetComponent<InputField>().text = p.short_name;

            if (p.serveType == Player.ServeType.GROUND)
            {
                btnGroundServe.GetComponent<Image>().sprite = selectedButton;
                btnJumpServe.GetComponent<Image>().sprite = deselectedButton;
            }
            else
            {
                btnGroundServe.GetComponent<Image>().sprite = deselectedButton;
                btnJumpServe.GetComponent<Image>().sprite = selectedButton;
            }

        }

    }

    /// <summary>
    /// Updates only the skin and hair tints of the editor icon from `p`. It needs
    /// `intalizePlayerEditor` to have set `p` first.
    /// </summary>
    public void refreshPlayerEditor()
    {
        Debug.Log(p.skin_color.ToString() + " " + p.GetSkinColor().ToString());
        GameObject playerIcon = playerEditor.transform.Find("PlayerIcon").gameObject;

        playerIcon.transform.Find("Skin").gameObject.GetComponent<Image>().color = p.GetSkinColor();
        playerIcon.transform.Find("Hair").gameObject.GetComponent<Image>().color = p.GetHairColor();
    }

    /// <summary>
    /// The chooser replaces the info panel and the tab buttons, so the user must close it before
    /// switching tabs.
    /// </summary>
    public void OpenJerseyTypeSelectPanel()
    {
        panelInfo.SetActive(false);
        panelButtons.SetActive(false);
        panelJerseyType.SetActive(true);
    }

    /// <summary>
    /// Always returns to the info page, because the chooser is opened from there.
    /// </summary>
    public void CloseJerseyTypePanel()
    {
        panelInfo.SetActive(true);
        panelButtons.SetActive(true);
        panelJerseyType.SetActive(false);
    }

    /// <summary>
    /// The team keeps the new type only when it is editable, but the preview icons and the
    /// `jerseyType` field change in both cases, so a read-only team can still preview other
    /// jerseys.
    /// </summary>
    public void ChangeJerseyType(int jerseyType)
    {
        if (team.IsEditable())
        {
            team.jersey_type = jerseyType;
        }
        SetJerseyType(jerseyType, playerIcon);
        SetJerseyType(jerseyType, liberoIcon);
        CloseJerseyTypePanel();


    }

    /// <summary>
    /// The jersey fields go into `team` first. After that, the full name must be longer than 3
    /// characters (so "Ace" is refused and "Aces" accepted) and the short name must not be empty.
    /// Either failure shows a message and returns before the confirmation dialog.
    /// </summary>
    public void SaveTeam()
    {
        team.jersey_color = jerseyColor;
        team.libero_color = liberoColor;
        team.jersey_type = jerseyType;

        

        if (!team.IsEditable())
        {
            ShowMessage(LanguageManager.Instance.GetTextValue("SaveTeam"),
                LanguageManager.Instance.GetTextValue("SaveEditableMessage"));
        }
        // The name is read from the edit field even when that field is hidden for a read-only
        // team.
        string teamName = teamNameEdit.GetComponent<InputField>().text;
        if(teamName != null && teamName != string.Empty && teamName.Length > 3)
        {
            team.name = teamName;
        }
        else
        {
            ShowMessage(LanguageManager.Instance.GetTextValue("SaveTeam"),
                LanguageManager.Instance.GetTextValue("SaveTeamMessage2"));
            return;
        }

        string shortName = teamShortNameEdit.GetComponent<InputField>().text;

        if (shortName != null && shortName != string.Empty)
        {
            team.short_name = shortName;
        }
        else
        {
            ShowMessage(LanguageManager.Instance.GetTextValue("SaveTeam"),
                LanguageManager.Instance.GetTextValue("SaveTeamMessage"));
            return;
        }

        // Nothing reaches the database until the user chooses yes. The null argument gives the no
        // choice no action.
        dialogYesNo.Show(LanguageManager.Instance.GetTextValue("SaveTeam"),
            LanguageManager.Instance.GetTextValue("SaveChangesQuestion"),
            new UnityAction(() => {
                DbHelper.getInstance().updateTeam(team, true);
                ShowMessage(LanguageManager.Instance.GetTextValue("SaveTeam"),
                LanguageManager.Instance.GetTextValue("ChangesSaved"));
                Debug.Log("Team saved: " + team.name);
                }), null);
    }

    public void ShowMessage(string title, string text)
    {
        dialogOk.Show(title, text);
    }

    /// <summary>
    /// If the main menu opened this screen, it returns to the menu with the Teams item preselected;
    /// every other caller returns to the Teams scene.
    /// </summary>
    public void Close()
    {
        if(GameControl.control.teamEditorCaller == GameControl.TeamEditorCaller.MainMenu)
        {
            GameControl.control.mainMenuItem = GameControl.MainMenuItem.Teams;
            SceneManager.LoadScene(sceneName: "Menu");
        }
        else
        {
            SceneManager.LoadScene(sceneName: "Teams");
        }

    }
}
