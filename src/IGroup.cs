/*
 * Declares the contract for groups that can be shown, hidden, prepared, initiated and positioned.
 */
using UnityEngine;

interface IGroup
{
	void SetActive(bool active);
	void PreInitiate();
	void Initiate();
	void SetPosition(Vector3 position);
}
