/*
 * Keeps named UnityEngine.Random states so code can run a seeded sequence without disturbing the
 * global one: SetSeed stores a state per key, Push saves the global state on a stack and loads a
 * keyed one, and Pop restores the last saved state.
 */
using UnityEngine;
using System.Collections;
using  System.Collections.Generic;

public class RandomManager : SingletonBase<RandomManager>
{
	private const string DEFAULT = "RandomManager_DEFAULT";
	private const string BACKUP = "RandomManager_BACKUP";
    private Dictionary<string, UnityEngine.Random.State> seed_buffer = new Dictionary<string, UnityEngine.Random.State>();
    private Stack<UnityEngine.Random.State> statck = new Stack<UnityEngine.Random.State>();




	protected override void OnSingletonAwake ()
	{
		base.OnSingletonAwake ();

		this.seed_buffer.Add(RandomManager.DEFAULT, UnityEngine.Random.state);
		this.seed_buffer.Add(RandomManager.BACKUP, UnityEngine.Random.state);
	}
	protected override void OnSingletonDestroy ()
	{
		base.OnSingletonDestroy ();
	}

    /// <summary>
    /// Seeds temporarily, stores the result under key, then restores the global state, leaving
    /// other random users unaffected.
    /// </summary>
    public void SetSeed(string key, int seed) {
		var save = UnityEngine.Random.state;

		UnityEngine.Random.InitState(seed);
		if (this.seed_buffer.ContainsKey(key))
		{
	        this.seed_buffer[key] = UnityEngine.Random.state;
		}
		else
		{
	        this.seed_buffer.Add(key, UnityEngine.Random.state);
		}

		UnityEngine.Random.state = save;
    }

    /// <summary>
    /// The keyed entry is only read, so every Push of a key restarts from the state SetSeed stored;
    /// an unknown key throws KeyNotFoundException.
    /// </summary>
    public void Push(string key = DEFAULT) {
        this.seed_buffer[RandomManager.BACKUP] = UnityEngine.Random.state;
        this.statck.Push(UnityEngine.Random.state);
        UnityEngine.Random.state = this.seed_buffer[key];
    }
    /// <summary>
    /// Must pair with an earlier Push; an empty stack throws InvalidOperationException.
    /// </summary>
    public void Pop() {
        this.seed_buffer[RandomManager.BACKUP] = UnityEngine.Random.state;
        UnityEngine.Random.state = this.statck.Pop();
    }
}
