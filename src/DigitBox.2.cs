using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One decimal digit column with up and down arrows.
/// </summary>
public class DigitBox : MonoBehaviour {
	public GameObject myGameObject;
	public delegate void digitChanged(int index,bool isRounded);
	public event digitChanged OnDigitChanged;
	public RectTransform myTransform;
	public Button upButton;
	public Button downButton;
	public Text myText;
	private int myIndex;
	private int myNumber;

	public bool UpEnabled {
		set
		{
			this.upButton.interactable=value;
		}
	}

	public bool DownEnabled
	{
		set
		{
			this.downButton.interactable = value;
		}
	}

	public int Number {
		get {
			return myNumber;
		}
		// Values of 10 or more wrap to 0 and values below 0 wrap to 9, flagged as rounded so the
		// owner can carry or borrow.
		set {
			myNumber=value;
			if(this.myNumber>=10)
			{
				this.myNumber=0;
				if(this.OnDigitChanged !=null)
				{
					OnDigitChanged(this.myIndex,true);
				}
			}
			else if(this.myNumber<0)
			{
				this.myNumber=9;
				if(this.OnDigitChanged !=null)
				{
					OnDigitChanged(this.myIndex,true);
				}
			}
			else
			{
				if(this.OnDigitChanged !=null)
				{
					OnDigitChanged(this.myIndex,false);
				}
			}
			this.myText.text = this.myNumber.ToString ();
		}
	}

	/// <summary>
	/// Raises OnDigitChanged twice, once from the Number setter and once here.
	/// </summary>
	public void Up_Clicked()
	{
		this.Number++;

		if (OnDigitChanged != null) {
			OnDigitChanged (this.myIndex,false);
		}
	}

	public void Down_Clicked()
	{
		this.Number--;
		if (OnDigitChanged != null) {
			OnDigitChanged (myIndex,false);
		}
	}

	public int Index{
		set{
			this.myIndex=value;
		}
	}


}
