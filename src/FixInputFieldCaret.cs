/*
 * When the InputField on this object is selected, moves its caret child (found under the name
 * "<object name> Input Caret") to the text component's local position, raised by m_YPos.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FixInputFieldCaret : MonoBehaviour , ISelectHandler
{
    public float m_YPos;
    
    public void OnSelect(BaseEventData eventData)
    {
        InputField inputField = gameObject.GetComponent<InputField>();
        if( inputField != null )
        {
            // Fix caret manually
            RectTransform textTrans = inputField.textComponent.rectTransform;
            // Find returns null when no child has that name, and the check below then skips the
            // move.
            RectTransform caretTrans = (RectTransform) transform.Find( gameObject.name + " Input Caret");
            if (caretTrans != null && textTrans != null)
            {
                caretTrans.localPosition = textTrans.localPosition + new Vector3(0, m_YPos, 0); // Might need some additional adjists here depending on your transform size.
            }
        }
    }
}
