/*
 * Spawns, tracks and removes booster effect instances for one character. PlayBooster looks up an
 * entry in the owning behavior's _boosterEffects array, creates one copy of its prefab at each of
 * the entry's locators, parents each copy to its locator, and records it together with the index.
 * StopBooster destroys the copies of one index, StopBoosterAll destroys all of them, and
 * ActiveBoosterAll only hides or shows them. CanUseBooster blocks PlayBooster when the index is
 * out of range, the effects array is missing, or that index is already playing, so a second
 * PlayBooster for the same index spawns nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Heaven.Linq;

public class CharaBooster
{
    private CharaBehavior myBehavior;
    /// <summary>
    /// Each entry pairs a booster index with one spawned instance. An entry with several locators
    /// adds several tuples with the same index, and StopBooster removes every one of them.
    /// </summary>
    private List<Tuple<int, GameObject>> playBoosterList = new List<Tuple<int, GameObject>>();

    public CharaBooster(CharaBehavior chr)
    {
        myBehavior = chr;
    }

    /// <summary>
    /// Creates one instance per locator of the chosen entry. For example, an entry with three
    /// locators adds three tuples whose Item1 is boosterIndex.
    /// </summary>
    public void PlayBooster(int boosterIndex)
    {
        if (myBehavior == null)
        {
            return;
        }

        //prefabがある
        if (CanUseBooster(boosterIndex) == true)
        {
            var locatorList = myBehavior._boosterEffects[boosterIndex].locators;
            var effect = myBehavior._boosterEffects[boosterIndex].prefab;
            foreach(var locator in locatorList)
            {
                GameObject obj = GameObject.Instantiate(effect, locator.position, locator.rotation);
                if (obj != null)
                {
                    //ブースターの座標系は親に従う
                    obj.SetParent(locator);
                    // Only instances that were actually created are recorded, so every tuple in
                    // the list refers to a spawned object.
                    playBoosterList.Add(new Tuple<int, GameObject>(boosterIndex, obj));
                }
            }
        }
    }

    /// <summary>
    /// The loop walks backwards so that RemoveAt(i) does not shift entries it has not visited yet.
    /// An index that is not playing leaves the list unchanged.
    /// </summary>
    public void StopBooster(int boosterIndex)
    {
        if(playBoosterList == null)
        {
            return;
        }

        //リストにある
        for (int i = playBoosterList.Count - 1; i >= 0; i--)
        {
            if (playBoosterList[i].Item1 == boosterIndex)
            {
                //破棄
                GameObject.Destroy(playBoosterList[i].Item2.gameObject);
                playBoosterList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Toggles visibility without removing anything, so a later StopBooster or StopBoosterAll still
    /// finds these instances.
    /// </summary>
    public void ActiveBoosterAll(bool isActive)
    {
        if (playBoosterList == null)
        {
            return;
        }

        for (int i = 0; i < playBoosterList.Count; i++)
        {
            playBoosterList[i].Item2.SetActive(isActive);
        }
    }

    /// <summary>
    /// Empties the list completely, so any index passes the already-playing check in CanUseBooster
    /// again.
    /// </summary>
    public void StopBoosterAll()
    {
        if (playBoosterList == null)
        {
            return;
        }

        for (int i = playBoosterList.Count - 1; i >= 0; i--)
        {
            //破棄
            GameObject.Destroy(playBoosterList[i].Item2.gameObject);
            playBoosterList.RemoveAt(i);
        }
    }

    /// <summary>
    /// 再生可能なブースターか
    /// </summary>
    /// <param name="boosterIndex"></param>
    /// <returns></returns>
    private bool CanUseBooster(int boosterIndex)
    {
        if (myBehavior == null)
        {
            return false;
        }

        //ブースター情報ない
        if (myBehavior._boosterEffects == null)
        {
            return false;
        }

        //使っていないブースター番号以外
        if(boosterIndex < 0 || myBehavior._boosterEffects.Length - 1 < boosterIndex)
        {
            return false;
        }

        //同じブースターがすでに再生中か？
        if (playBoosterList.Any(tuple => tuple.Item1 == boosterIndex) == true)
        {
            return false;
        }

        return true;
    }
}
