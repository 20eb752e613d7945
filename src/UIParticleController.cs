/*
 * Plays a particle hierarchy and reports when every particle system under the root has died out.
 * Awake collects the systems and hides the object. Play shows the object, restarts the root and
 * installs a step in proc that Update executes; that step swaps in a check that runs every frame.
 * Once no system is alive, the check hides the object, calls onFinished and clears the step.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// UIパーティクル管理クラス
/// </summary>
public class UIParticleController : MonoBehaviour {

	[SerializeField]
	private ParticleSystem ptRoot;

	private Procedure proc = new Procedure();

	private List<ParticleSystem> particleSystems = new List<ParticleSystem>();

	public System.Action onFinished = null;
	public bool loopAnim = false;

	void Awake()
	{
		foreach(var par in ptRoot.GetComponentsInChildren<ParticleSystem>())
		{
			particleSystems.Add(par);
		}

		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (proc != null) {
			proc.Execute();			
		}
	}

	public void Play(System.Action onFinished = null)
	{
		this.onFinished = onFinished;
		proc.Func = AddCheckFinishedHander;

		gameObject.SetActive(true);

		// Simulating zero time with a restart resets the hierarchy before Play, so a replay starts
		// fresh.
		ptRoot.Simulate(0, true, true);
		ptRoot.Play(true);
	}

	public void Stop()
	{
		ptRoot.Stop(true);

		gameObject.SetActive(false);
	}

	void AddCheckFinishedHander()
	{
		int endCount = 0;
		proc.Func =
			()=>
			{
				endCount = 0;
				foreach(var item in particleSystems)
				{
					if(!item.IsAlive()) ++endCount;
				}


				if(endCount == particleSystems.Count)
				{
					gameObject.SetActive(false);

					if(onFinished != null) onFinished();
					proc.Func = null;
				}
			};
	}
}
