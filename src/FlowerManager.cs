/*
 * Spawns flowers at six spawn points and keeps one list per point of the flowers spawned there, so
 * that point's button removes the oldest one. createFlowerFirstTime schedules one delayed spawn
 * per entry in flowerFacArray. Each successful button touch destroys a flower, spawns a
 * replacement through createNextFlower and notifies ButtonManager. Start must run before any spawn
 * or touch, because it creates the lists.
 */
using UnityEngine;
using System.Collections;

public class FlowerManager : MonoBehaviour {
	public static FlowerManager Instance;

	public GameObject flowerPrefab;
	public GameObject[] flowerFacArray;

	GameObject flower;

	/// <summary>
	/// indexPre holds the last spawn point, so two spawns in a row never use the same point.
	/// </summary>
	int index;
	int indexPre;

	Vector3 flowerScale;

	ArrayList flowerArray1;
	ArrayList flowerArray2;
	ArrayList flowerArray3;
	ArrayList flowerArray4;
	ArrayList flowerArray5;
	ArrayList flowerArray6;

	// Use this for initialization
	void Awake () {
		Instance = this;
	}

	void Start () {
		flowerArray1 = new ArrayList ();
		flowerArray2 = new ArrayList ();
		flowerArray3 = new ArrayList ();
		flowerArray4 = new ArrayList ();
		flowerArray5 = new ArrayList ();
		flowerArray6 = new ArrayList ();

		index = 0;
		indexPre = 0;

		flowerScale = new Vector3 (1.5f, 1.5f, 0);
	}

	public void createNextFlower() {
		createFlowerWithIndex ();

		// From a score of 20, each call has a 1-in-21 chance of an extra flower, since the integer
		// Range gives 0 to 20. From 50 there is a second, independent chance.
		if (UIManager.Instance.userScore >= 20) {
			
			if ( UnityEngine.Random.Range (0, 21) == 1) {
				createFlowerWithIndex ();
			}
		}

		if (UIManager.Instance.userScore >= 50) {
			
			if ( UnityEngine.Random.Range (0, 21) == 1) {
				createFlowerWithIndex ();
			}
		}
	}
	
	public void createFlowerFirstTime() {
		// Invoke calls createFlowerWithIndex by name after a random 0.5 to 3 seconds.
		for (int i = 0; i < flowerFacArray.Length; i++) {
			float time = UnityEngine.Random.Range (0.5f, 3.0f);
			Invoke ("createFlowerWithIndex", time);
		}
	}

	void createFlowerWithIndex() {
		// The integer Range excludes 6, so points run 0 to 5 and flowerFacArray needs six entries.
		// Example: a previous point of 5 and a roll of 5 gives 6, which wraps to 0.
		index = UnityEngine.Random.Range (0, 6);
		if (index == indexPre) {
			index ++;
			if ( index == 6) {
				index = 0;
			}
		}

		flower = Instantiate (flowerPrefab, flowerFacArray[index].transform.position, flowerFacArray[index].transform.rotation) as GameObject;
		flower.transform.parent = this.transform;

		switch (index) {
		case 0:
			flowerArray1.Add (flower);
			break;
		case 1:
			flowerArray2.Add (flower);
			break;
		case 2:
			flowerArray3.Add (flower);
			break;
		case 3:
			flowerArray4.Add (flower);
			break;
		case 4:
			flowerArray5.Add (flower);
			break;
		case 5:
			flowerArray6.Add (flower);
			break;
		default:
			break;
		}

		// On screens taller than 1000 pixels the scale is set before the flower's Start runs, so
		// its relative pulse builds on 1.5.
		if (Screen.height > 1000) {
			flower.transform.localScale = flowerScale;
		}

		indexPre = index;
	}

	void createFlower() {
		for (int i = 0; i < flowerFacArray.Length; i++) {
			flower = Instantiate(flowerPrefab, flowerFacArray[i].transform.position, flowerFacArray[i].transform.rotation) as GameObject;
			flower.transform.parent = this.transform;
		}
	}

	/// <summary>
	/// Removes the oldest flower at point 0, which is the head of its list. The other five handlers
	/// do the same for their own points. Nothing happens when the list is empty.
	/// </summary>
	public void onFlowerBtn1Touched() {
		if ( flowerArray1.Count >= 1) {
			Destroy ( flowerArray1 [0] as GameObject);
			flowerArray1.RemoveAt (0);
			createNextFlower ();
			ButtonManager.Instance.onLayerTouched ();
		}
	}

	public void onFlowerBtn2Touched() {
		if (flowerArray2.Count >= 1) {
			Destroy ( flowerArray2 [0] as GameObject);
			flowerArray2.RemoveAt (0);
			createNextFlower ();
			ButtonManager.Instance.onLayerTouched ();
		}
	}

	public void onFlowerBtn3Touched() {
		if (flowerArray3.Count >= 1) {
			Destroy ( flowerArray3 [0] as GameObject);
			flowerArray3.RemoveAt (0);
			createNextFlower ();
			ButtonManager.Instance.onLayerTouched ();
		}
	}

	public void onFlowerBtn4Touched() {
		if (flowerArray4.Count >= 1) {
			Destroy ( flowerArray4 [0] as GameObject);
			flowerArray4.RemoveAt (0);
			createNextFlower ();
			ButtonManager.Instance.onLayerTouched ();
		}
	}

	public void onFlowerBtn5Touched() {
		if (flowerArray5.Count >= 1) {
			Destroy ( flowerArray5 [0] as GameObject);
			flowerArray5.RemoveAt (0);
			createNextFlower ();
			ButtonManager.Instance.onLayerTouched ();
		}
	}

	public void onFlowerBtn6Touched() {
		if (flowerArray6.Count >= 1) {
			Destroy ( flowerArray6 [0] as GameObject);
			flowerArray6.RemoveAt (0);
			createNextFlower ();
			ButtonManager.Instance.onLayerTouched ();
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
