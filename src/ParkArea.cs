/*
 * Decides when a car has parked: the center trigger must hold the ParkCube, none of the four side
 * triggers may, and horizontal speed must stay under 0.1 for completeTime seconds. A ParkInfo bar
 * from Resources shows progress, and success sends ParkOK with the cube's object.
 */
using UnityEngine;
using System.Collections;

public class ParkArea : MonoBehaviour {

	public ParkTriger[] Sides;
	public ParkTriger center;

	public float angle;
	public float time;
	public float progress;
	public bool succeed;
	float targetSpeed = 0;

	public ParkInfo bar;

	public bool isready = false;
	// Use this for initialization
	void Start () {

	}
	public float completeTime = 2;

	public string ParkCompleteSendMessge = "ParkComplete";
	// Update is called once per frame
	void Update () {
		if (isready)
		{
			isready = false;
		}

		if (succeed)
		{
			return;
		}

		if (center.hitCount > 0 && !succeed)
		{
			// Vertical motion is dropped, so a velocity of (0.05, 3, 0.05) counts as about 0.07
			// and still passes.
			Vector3 velocity = center.target.parent.GetComponent<Rigidbody>().velocity;
			velocity.y = 0;

			targetSpeed = velocity.magnitude;
			if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 && Sides[2].hitCount == 0 && Sides[3].hitCount == 0 && center.hitCount > 0 && targetSpeed < 0.1f)
			{
				if (!bar && transform.parent.gameObject.name != "MissionPointLoad(Clone)")
				bar = ((GameObject)Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>();

				time += Time.deltaTime;
				if (time >= completeTime)
				{
					time = completeTime;
					succeed = true;

					Hashtable hash = new Hashtable();

					hash.Add("fuck",gameObject);

					if (bar)
					{
						Destroy(bar.gameObject);
					}

					gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
				}
				if (bar)
				{
					bar.SetBar(progress);
				}
			}
			else
			{
				// Any failed condition resets the timer, so the car must stay still for the whole
				// completeTime in a single stretch.
				time = 0;
			}

			progress = time/completeTime;
		}
		else
		{
			if (bar)
			{
				Destroy(bar.gameObject);
			}
		}
	}
}
