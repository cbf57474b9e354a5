using UnityEngine;

/// <summary>
/// Shows a number on the UILabel beside it.
/// </summary>
public class Number : MonoBehaviour {

	public void setNumber(int num){
		GetComponent<UILabel>().text = num.ToString();
	}

	/// <summary>
	/// Item counts read as the dialogs write them, e.g. "3コ".
	/// </summary>
	public void setCount(int num){
		GetComponent<UILabel>().text = num + "コ";
	}
}
