/*
 * Shows the top message with m_TextID each time the object is enabled.
 */
using UnityEngine;

public class ComponentEnableShowTop : MonoBehaviour
{
    public string m_TextID;

    private void OnEnable()
    {
        UIRoot.Instance.ShowTop(m_TextID);
    }
}
