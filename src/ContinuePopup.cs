using UnityEngine;

/// <summary>
/// Offered after the first loss: accepting continues the run, declining opens the result.
/// </summary>
public class ContinuePopup : MonoBehaviour {

	void Start () {
		WindowControl.expand(gameObject);
	}

	public void accept()
	{
		MainLogic.get()._ContinueCount++;
		MainLogic.get().onContinue();
		Destroy(gameObject);
	}

	public void close()
	{
		Audio.get().Play("se_cancel");
		MainLogic.get().showResult();
		Destroy(gameObject);
	}
}
