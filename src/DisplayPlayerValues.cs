/*
 * Fills one player row in a team list and opens or closes a block of that player's stats beneath
 * it. SetPlayer sets the shown player's name, skin and hair colors, and jersey sprite and tint,
 * and must run before ShowValues, which reads that player. SetTeamObject must also run before
 * ShowValues or HideValues, because both shift that team object's layout. Opening grows the team
 * object and the panel downward by panelOffset and pushes every later team in
 * InitalizeTeamPage.teamlist down by the same amount. Closing reverses each of those shifts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayPlayerValues : MonoBehaviour
{
    Player player;

    public GameObject values;
    /// <summary>
    /// Format string that gives two decimals, so 7.5 shows as "7.50".
    /// </summary>
    string specifier = "0.00";
    private bool show;
    private GameObject teamObject;

    public GameObject panel;
    public Text tAgility;
    public Text tPrecision;
    public Text tBlock;
    public Text tSpike;
    public Text tHeight;
    public Text tServe;
    public Button playerButton;
    public GameObject playerIcon;
    public Text name;
    public Image skin;
    public Image hair;
    public GameObject players;
    public Sprite body1;
    public Sprite body2;
    public Sprite body3;
    public Image body;
    public Image body1color;
    public Image body2color;
    public Image body3color;

    /// <summary>
    /// Amount the layout shifts when the stats block opens or closes. ShowValues and HideValues
    /// both use it, so their moves cancel out.
    /// </summary>
    public int panelOffset = 47;

    /// <summary>
    /// Picks one of three jersey sprites from t.jersey_type and enables only the matching tint
    /// image. Liberos get libero_color and everyone else gets jersey_color. A jersey_type other
    /// than 1, 2 or 3 leaves the sprite and tints unchanged.
    /// </summary>
    public void SetPlayer(Player p, Team t)
    {
        player = p;
        // Left-handed players get " (L)" appended to their short name.
        string leftyMark = player.lefty ? " (L)" : string.Empty;
        name.text = p.short_name + leftyMark;
        skin.color = p.GetSkinColor();
        hair.color = p.GetHairColor();
        if (t.jersey_type == 1)
        {
            body.sprite = body1;
            body1color.enabled = true;
            body2color.enabled = false;
            body3color.enabled = false;
            if(p.positionId == Team.POSITION_ID_LIBERO)
            {
                body1color.color = t.libero_color;
            }
            else
            {
                body1color.color = t.jersey_color;
            }
        }
        else if (t.jersey_type == 2)
        {
            body.sprite = body2;
            body1color.enabled = false;
            body2color.enabled = true;
            body3color.enabled = false;
            if (p.positionId == Team.POSITION_ID_LIBERO)
            {
                body2color.color = t.libero_color;
            }
            else
            {
                body2color.color = t.jersey_color;
            }
        }
        else if (t.jersey_type == 3)
        {
            body.sprite = body3;
            body1color.enabled = false;
            body2color.enabled = false;
            body3color.enabled = true;
            if (p.positionId == Team.POSITION_ID_LIBERO)
            {
                body3color.color = t.libero_color;
            }
            else
            {
                body3color.color = t.jersey_color;
            }
        }
    }

    public void SetTeamObject(GameObject teamObject)
    {
        this.teamObject = teamObject;
    }

    /// <summary>
    /// Reads the player stored by SetPlayer, so SetPlayer must be called first.
    /// </summary>
    public void ShowValues()
    {
        tAgility.text = player.agility.ToString(specifier);
        tPrecision.text = player.precision.ToString(specifier);
        tBlock.text = player.blockHeight.ToString(specifier);
        tSpike.text = player.spikeHeight.ToString(specifier);
        tHeight.text = player.height.ToString(specifier);

        // Liberos show "-" for serve. Other players show the localized text whose key is the
        // serveType value's string form.
        if(player.positionId == Team.POSITION_ID_LIBERO)
        {
            tServe.text = "-";
        }
        else
        {
            tServe.text = SmartLocalization.LanguageManager.Instance.GetTextValue(player.serveType.ToString());
        }
        
        Vector3 vec = values.GetComponent<RectTransform>().localScale;
        // Re-enables every row button under players, then disables this row's own button, so only
        // the open row can't be clicked.
        foreach (Transform t in players.transform)
        {
            t.GetComponent<Button>().interactable = true;
        }
        gameObject.GetComponent<Button>().interactable = false;
        // A y scale below 1 means the block is collapsed. Calling ShowValues on an open row only
        // refreshes the texts and buttons without moving the layout again.
        if (vec.y < 1)
        {
            values.GetComponent<RectTransform>().localScale = new Vector3(vec.x, 1, vec.z);
            RectTransform rectTrans = teamObject.transform.GetComponent<RectTransform>();
            // Lowering only offsetMin.y moves the team object's bottom edge down, which makes it
            // taller to fit the opened block.
            rectTrans.offsetMin = new Vector2(rectTrans.offsetMin.x, rectTrans.offsetMin.y - panelOffset);
            List<GameObject> teams = GameObject.Find("MainPanel").GetComponent<InitalizeTeamPage>().teamlist;
            bool pastTeamObject = false;
            // Teams after teamObject move down whole, both edges, while earlier teams stay put.
            // The flag is set after the move check, so teamObject itself isn't moved here.
            foreach (GameObject team in teams)
            {
                if (pastTeamObject)
                {
                    RectTransform t = team.GetComponent<RectTransform>();
                    t.offsetMin = new Vector2(t.offsetMin.x, t.offsetMin.y - panelOffset);
                    t.offsetMax = new Vector2(t.offsetMax.x, t.offsetMax.y - panelOffset);
                }
                if (team.Equals(teamObject))
                {
                    pastTeamObject = true;
                }
            }
            RectTransform panelTrans = panel.transform.GetComponent<RectTransform>();
            // The enclosing panel grows by the same amount so the pushed-down teams stay inside
            // it.
            panelTrans.offsetMin = new Vector2(panelTrans.offsetMin.x, panelTrans.offsetMin.y - panelOffset);
        }
    }

    /// <summary>
    /// Collapses the block by setting its y scale to 0, then adds panelOffset back to each edge
    /// that ShowValues lowered. It does not check whether the block is open first.
    /// </summary>
    public void HideValues()
    {
        Vector3 vec = values.GetComponent<RectTransform>().localScale;
        values.GetComponent<RectTransform>().localScale = new Vector3(vec.x, 0, vec.z);
        RectTransform rectTrans = teamObject.transform.GetComponent<RectTransform>();
        rectTrans.offsetMin = new Vector2(rectTrans.offsetMin.x, rectTrans.offsetMin.y + panelOffset);
        List<GameObject> teams = GameObject.Find("MainPanel").GetComponent<InitalizeTeamPage>().teamlist;
        bool pastTeamObject = false;
        foreach (GameObject team in teams)
        {
            if (pastTeamObject)
            {
                RectTransform t = team.GetComponent<RectTransform>();
                t.offsetMin = new Vector2(t.offsetMin.x, t.offsetMin.y + panelOffset);
                t.offsetMax = new Vector2(t.offsetMax.x, t.offsetMax.y + panelOffset);
            }
            if (team.Equals(teamObject))
            {
                pastTeamObject = true;
            }
        }
        RectTransform panelTrans = panel.transform.GetComponent<RectTransform>();
        panelTrans.offsetMin = new Vector2(panelTrans.offsetMin.x, panelTrans.offsetMin.y + panelOffset);
    }
}
