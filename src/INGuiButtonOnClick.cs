/*
 * Receives a button click along with the clicked button's transform.
 */
using UnityEngine;

public interface INGuiButtonOnClick
{
	void NGuiButtonOnClick(Transform _t);
}
