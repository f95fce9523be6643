/*
 * Lets the player enter an integer between min and max through a row of DigitBox controls, one box
 * per decimal digit, with box 0 holding the ones digit. SetMinAndMax sizes and lays out the row
 * and clamps the current value. Each digit change rebuilds the number from the boxes and carries a
 * wrapped digit into the next box. It then enables each box's up and down arrows only where that
 * step keeps the value in range, and raises OnNumberChanged. The Number setter writes a value back
 * into the boxes, and it needs SetMinAndMax first because digits stays zero until then.
 */
using UnityEngine;

public class GetNumber : MonoBehaviour {

	public DigitBox[] digitBoxes;
	public int min;
	public int max;
	public event GameController.generalDelegate OnNumberChanged;
	private int digits;
	private int number;
	private float lastCalculateTime;
	private bool donotCalculate;

	public int Digits
	{
		get
		{
			return this.digits;
		}
	}

	public int Number
	{
		get
		{
			return this.number;
		}
		set
		{
			this.number=value;
			var s=this.number.ToString();
			Debug.Log("*** "+this.name+"---number="+this.number+", leng="+s.Length+", digits="+this.digits);
			// Pads with leading zeros so every visible box gets a digit; for example 42 with 4
			// digits becomes "0042".
			if(s.Length<this.digits)
			{
				var extraZeroes=this.digits-s.Length;
				for(int i=0;i<extraZeroes;i++)
				{
					s='0'+s;
				}
			}
			for(int i=0;i<this.digits;i++)
			{
				Debug.Log("*** "+this.name+"---digits "+i+"number= "+s.Substring(s.Length-1-i,1)+", s="+s);
				// Box i takes the i-th character counted from the right, so box 0 receives the
				// ones digit.
				this.digitBoxes[i].Number=int.Parse(s.Substring(s.Length-1-i,1));
			}
			return;
		}
	}

	/// <summary>
	/// Rebuilds the value as a base-10 sum over the visible boxes, optionally as if box index were
	/// stepped by adding. A step past 9 or below 0 wraps that box and carries into the next one.
	/// For example, boxes (ones 9, tens 1) with index 0 and adding 1 give 0 + 2*10 = 20. With the
	/// default index of -1 no box matches, so the plain current value is returned.
	/// </summary>
	private int _CalculateNumber(int index=-1,int adding=0)
	{
		var ret = 0;
		var power = 1;
		for(int i=0;i<this.digits;i++)
		{
			if (index == i) {
				var b = this.digitBoxes [i].Number + adding;
				if (b == 10) {
					b = 0;
					index = i + 1;
					adding = 1;
				} else if(b==-1)
				{
					b = 9;
					index = i + 1;
					adding = -1;
				}
				ret += b * power;
			} else {
				ret += this.digitBoxes [i].Number * power;
			}
			power *= 10;
		}

		return ret;
	}
	// Use this for initialization
	void Start () {
		// Each box learns its position so its change event can report which digit moved.
		for (int i = 0; i < this.digitBoxes.Length; i++) {
			this.digitBoxes [i].Index = i;
			this.digitBoxes [i].OnDigitChanged += GetNumber_OnDigitChanged;
		}
	}
	
	public void SetMinAndMax(int _min,int _max)
	{
		this.min = _min;
		this.max = _max;
		// The box count comes from max, so max 900 gives 3 boxes.
		this.digits = this.max.ToString ().Length;
		// Clamps the value and writes it into the boxes while digit events are suppressed.
		this.donotCalculate = true;
		this.Number = Mathf.Clamp (this.Number, this.min, this.max);
		this.donotCalculate = false;
		Debug.Log (this.name + ", number=" + this.Number + ", min=" + this.min + ", max="
			+ this.max + ", digits=" + this.digits);
		// startOffset is the x position of box 0, the rightmost box, and each later box moves one
		// boxWidth to the left so the row stays centred. With 3 digits at width 90 the boxes sit
		// at 90, 0 and -90; with 4 digits they sit at 135, 45, -45 and -135.
		var boxWidth = this.digits <= 5 ? 90 : 80;
		var startOffset = this.digits % 2 == 1 ? this.digits / 2 * boxWidth : this.digits / 2 * boxWidth - boxWidth / 2;
		for (int i = 0; i < this.digitBoxes.Length; i++) {
			if (i < this.digits) {
				this.digitBoxes [i].myTransform.anchoredPosition = new Vector2 (startOffset, this.digitBoxes [i].myTransform.anchoredPosition.y);
				this.digitBoxes [i].myGameObject.SetActive (true);
				startOffset -= boxWidth;
			} else {
				this.digitBoxes [i].myGameObject.SetActive (false);
			}
		}
		// Runs a full recompute so the arrows and listeners match the clamped value.
		this.GetNumber_OnDigitChanged (0, false);
	}


	/// <summary>
	/// isRounded marks a box that wrapped. Wrapping to 0 increments the next box, and any other
	/// wrapped value decrements it.
	/// </summary>
	void GetNumber_OnDigitChanged (int index,bool isRounded)
	{
		if(this.donotCalculate)
		{
			return;
		}
		this.number = this._CalculateNumber ();
		if (isRounded && index < this.digits - 1) {
			if (this.digitBoxes [index].Number == 0) {
				this.digitBoxes [index + 1].Number++;
			} else {
				this.digitBoxes [index + 1].Number--;
			}
		}

		this.lastCalculateTime = Time.time;
		for (int i = 0; i < this.digitBoxes.Length; i++) {
			var nextNumber = this._CalculateNumber (i, 1);
			var prevNumber = this._CalculateNumber (i, -1);
			// Up is allowed only if stepping box i up, including any carry, keeps the whole value
			// within min..max. Down follows the same rule.
			this.digitBoxes [i].UpEnabled = nextNumber <= this.max && !(nextNumber < this.min);
			if((Input.GetKey(KeyCode.LeftShift)))
			{
				Debug.Log ("number is "+this._CalculateNumber()+", next number will be "+prevNumber+
					", min="+this.min+", max="+this.max);
				
				
			}
			this.digitBoxes [i].DownEnabled = prevNumber <= this.max && !(prevNumber < this.min);
		}
		if (this.OnNumberChanged != null) {
			this.OnNumberChanged ();
		}
	}
}
