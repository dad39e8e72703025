using UnityEngine;

/// <summary>
/// Art shared by the scenes. Every array is indexed by DinoSetting's index (0 to 26), not by its
/// key.
/// </summary>
public class PublicData : MonoBehaviour
{
	[Header("Spine")]
	public GameObject[] spineUI;		// UI prefabs: SpineController, SkeletonGraphic, Canvas
	public GameObject[] spineSprite;	// battle prefabs: Dino, SpineController, SkeletonAnimation

	[Header("Sprite")]
	public Sprite[] head;
	public Sprite[] illust;
}
