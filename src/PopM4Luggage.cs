/*
 * Declares a popup with no members of its own beyond PopBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopM4Luggage : PopBase {



}
