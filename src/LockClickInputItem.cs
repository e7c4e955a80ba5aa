/*
 * Holds the string a keypad trigger sends to LockClickInput.
 */
using UnityEngine;

public class LockClickInputItem : MonoBehaviour
{
    public string str;
}
