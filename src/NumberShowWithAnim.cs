/*
 * Shows an integer in a Text and animates changes to it. While enabled, the virtual DoUpdate
 * coroutine runs; subclasses supply its body. FreashCoins counts the text from its shown value to
 * a new target over one second, and FreshFlag blocks new counts until the running one ends.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class NumberShowWithAnim : MonoBehaviour
{

	public Text text;

	private Coroutine updateRoutine;

	public virtual void OnEnable()
	{
		StartUpdate();
	}

	public virtual void OnDisable()
	{
		StopUpdate();
		// Disabling also stops a running count; the next refresh counts on from the shown value.
		if (FreshFlag == false)
		{
			FreshFlag = true;
			// The text must hold a parseable integer. money takes the shown value, so a later call
			// with the real target still differs from it and starts a new count.
			money = int.Parse(text.text);
		}
	}

	void Start ()
	{
	}
	
	public void StartUpdate()
	{
		updateRoutine = StartCoroutine(DoUpdate());
	}
	
	public void StopUpdate()
	{
		if (updateRoutine != null)
		{
			StopCoroutine(updateRoutine);
			updateRoutine = null;
		}
	}

	public virtual IEnumerator DoUpdate()
	{
		yield return null;
	}

	int money = 232;
	private bool firstEnter = true;
	public void FreashCoins(int targetNumber)
	{
		if (FreshFlag == false)
			return;

		// On the first call, the target is written directly, with no count and no sound.
		if (firstEnter) {
			text.text = targetNumber.ToString ();
			money = targetNumber;
			firstEnter = false;
		}
			
		if(targetNumber != money){
			FreshFlag = false;
			// money holds the target before the count starts, so a later call with the same value
			// does nothing.
			money = targetNumber;
			int from = int.Parse(text.text.ToString());
			StartCoroutine(DoAnim( text, from, targetNumber, 1, ()=>{
					FreshFlag = true;
			}));

			MasterAudio.PlaySound("GetReward");
		}

	}

	private bool FreshFlag = true;

	public IEnumerator DoAnim(Text numberText , int from , int to , float time = 2 , Action callback = null)
	{
		float timer = 0;
		while (timer <= time)
		{
			if (TimeManager.scale == 0)
				timer += Time.unscaledDeltaTime;
			else
				timer += Time.deltaTime;
			// The value is interpolated linearly and truncated to int. For example, counting from
			// 100 to 200 over 1 s shows 125 at timer 0.25. The loop can overshoot time, so the
			// exact target is written after it.
			numberText.text =  ("" + ((int)(from + timer / time * (to - from))));
			yield return null;
		}
		numberText.text =  ("" + to);
		if (callback != null)
		{
			callback ();
		}
	}
	
	
	public static class CoroutineUtil
	{
		public static IEnumerator WaitForRealSeconds(float time)
		{
			float start = Time.realtimeSinceStartup;
			// realtimeSinceStartup keeps advancing while Time.timeScale is zero.
			while (Time.realtimeSinceStartup < start + time)
			{
				yield return null;
			}
		}
	}
}
