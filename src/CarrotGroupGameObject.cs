using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pooled carrot pattern whose children are carrots. Carrots deactivate themselves when taken or
/// passed, so each reuse puts them back in place and activates them again.
/// </summary>
public class CarrotGroupGameObject : MonoBehaviour, IGroup {
	private List<Transform> carrots;

	private List<Vector3> positions;

	/// <summary>
	/// Records the children and their local positions; runs once, before the first Initiate.
	/// </summary>
	public void PreInitiate() {
		carrots = new List<Transform>();
		positions = new List<Vector3>();
		for (int i = 0; i < transform.childCount; i++) {
			Transform carrot = transform.GetChild(i);
			carrots.Add(carrot);
			positions.Add(carrot.localPosition);
		}
	}

	public void Initiate() {
		for (int i = 0; i < carrots.Count; i++) {
			carrots[i].localPosition = positions[i];
			carrots[i].gameObject.SetActive(true);
		}
	}

	public void SetPosition(Vector3 position) {
		transform.position = position;
	}

	public void SetActive(bool active) {
		gameObject.SetActive(active);
	}
}
