/*
 * When the attached InputField is selected, moves the caret child named after this object plus "
 * Input Caret" to the "Text" child's position, shifted up by offset. It does nothing if the
 * InputField or either child is missing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixInputFieldCaret : MonoBehaviour, ISelectHandler
{
    /// <summary>
    /// Vertical shift, in local units, added to the Text child's position.
    /// </summary>
    public float offset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnSelect(BaseEventData eventData)
    {
        UnityEngine.UI.InputField inputField = gameObject.GetComponent<UnityEngine.UI.InputField>();
        if (inputField != null)
        {
            RectTransform tfText = (RectTransform)transform.Find("Text");
            RectTransform tfCaret = (RectTransform)transform.Find(name + " Input Caret");
            if (tfCaret != null && tfText != null)
                tfCaret.localPosition = tfText.localPosition + new Vector3(0, offset, 0);
        }
    }
}
