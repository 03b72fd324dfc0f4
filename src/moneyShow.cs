/*
 * Keeps the animated number in step with the user's money. FreashCoins is called at once and then
 * every half second, on real time while TimeManager.scale is zero.
 */
using System.Collections;
using UnityEngine;

public class moneyShow : NumberShowWithAnim
{
	
	public enum moneyType{
		money,
	}

	public moneyType _moneyType;

	public override void OnEnable()
	{
		base.OnEnable();
	}

	public override void OnDisable()
	{
		base.OnDisable();
	}
	
	
	public override IEnumerator DoUpdate()
	{
		FreashCoins(Main.Singleton().GetUserData().money);
		while (true)
		{
			if (TimeManager.scale == 0)
			{
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.5f));
			}
			else
			{
				yield return new WaitForSeconds(.5f);
			}
			FreashCoins(Main.Singleton().GetUserData().money);
		}
	}
}
