/*
 * Declares sprites, scene references, distances and sound clips plus a static canShoot flag shared
 * by every instance, but Awake is empty, so attaching the component changes nothing at runtime.
 */
using UnityEngine;


public class BallScript1 : MonoBehaviour
{

    public Sprite arrowSmall;
	public Sprite arrowMiddle;
	public Sprite arrowLong;
	public GameObject ArrowContainer;
	public GameObject selectionCircle;
	private GameObject target;
	private GameObject arrowPlane;
	private GameObject gameManager;

	float currentDistance;
	float safeDistance;
	float pwr;

	public static bool canShoot = true;

	Vector2 shootDirectionVector;

	public AudioClip hitSfx;
	public AudioClip dieSfx;

	Vector3 firstPos, currPos;
	private float distMax = 1.5f;

	#region Standart
	void Awake () {
	}

    #endregion
}
