/*
 * Only holds inspector-assigned name and level Text fields, no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileBaneer : MonoBehaviour
{
	[Space(20)]
	public Text nameText;
	public Text levelText;
}
