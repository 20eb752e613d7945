/*
 * Destroys its own GameObject on the first frame after it is spawned.
 */
using UnityEngine;
using System.Xml.Serialization;

public class AwardManager : MonoBehaviour
{
	void Awake()
	{
	}
	
	void Start()
	{
		//いらないプレハブ処理
		Destroy(gameObject);
	}

	void OnDestroy()
	{
	}
}
