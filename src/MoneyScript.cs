/*
 * Shows the profile's money in this object's TextMesh on Start and after each set through
 * moneyAmount, whose setter stores negative amounts as 0. For example, setting -5 stores 0.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour {
	void Start () {
        VizualizeMoney();
	}
    public int moneyAmount
    {
        get
        {
            return MApplication.instance.profile.money;
        }
        set
        {
            if (value >= 0)
                MApplication.instance.profile.money = value;
            else 
                MApplication.instance.profile.money = 0;
            VizualizeMoney();
        }
    }
    private void VizualizeMoney()
    {
        // Changes made directly to profile.money appear only on the next call.
        gameObject.GetComponent<TextMesh>().text = MApplication.instance.profile.money.ToString();
    }
	void Update () {
	
	}
}
