/*
 * Animates a gem count label toward a target value, taking about half a second whatever the size
 * of the change. It can also jump straight to a value.
 */
using UnityEngine;

public class MoneyBehaviour : MonoBehaviour {
	public UILabel moneyLabel;
	private int showMoney = 0;
	private int realMoney = 0;
	private int speed = 0;
	private bool run = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (run) {
			// Sets the step size per frame, with at least 1 per frame so that a small change still
			// finishes.
			int num = (int)(speed * Time.deltaTime);
      num = Mathf.Clamp(num, 1, 10000);
			if (showMoney < realMoney) {
				showMoney += num;
				if (showMoney >= realMoney)
				{
						showMoney = realMoney;
						run = false;
				}
			} else if (showMoney > realMoney) {
				showMoney -= num;
				if (showMoney <= realMoney)
				{
						showMoney = realMoney;
						run = false;
				}
			}
			SetMoneyValue(showMoney);
		}
	}
	public void ChangeTo(int money, bool direct) {
		if (direct) {
			realMoney = money;
			showMoney = money;
			run = false;
			speed = 0;
			SetMoneyValue(money);
		} else {
			realMoney = money;
			// Double the gap per second makes the count take about 0.5 s. For example, 0 to 100
			// gives a speed of 200, so at 60 fps that is 3 per frame, about 34 frames.
			speed = Mathf.Abs(realMoney - showMoney) * 2;
			run = true;
		}
	}
	void SetMoneyValue(int value) {
		// N0 formats the value with group separators and no decimals.
		moneyLabel.text = string.Format ("{0:N0}", value);
	}
}
