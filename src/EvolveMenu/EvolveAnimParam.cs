/*
 * Holds the scene references for the evolve animation and fills them from the before and after
 * pilot images and rarities. Set loads both pilot textures and derives two flags that the caller
 * reads afterwards, IsPilotChange and IsRainbowAnim. SetButton wires the skip and touch handlers
 * but leaves touch input off. TapEnalbe later turns touch input on and plays the touch prompt, so
 * SetButton must run first.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Heaven_Script = global::Heaven;

namespace EvolveMenu
{
	[Serializable]
	public class EvolveAnimParam
	{
		public bool IsPilotChange{ get; private set; }
		public bool IsRainbowAnim{ get; private set; }

		public GameObject EnergyAnimPrefab;
		public Transform EnergyAnimParent;
		public UITexture RobotRenderTex;
		public UITexture BeforePilotTex;
		public UITexture AfterPilotTex;
		public UISprite BeforeRarity;
		public UISprite AfterRarity;
		public Animation PilotChangeAnim;
		public Animation RankUpAnim;
		public Animation BgRainbowAnim;
		public Animation TouchAnim;
		public UIEventListener SkipBtn;
		public UIEventListener TouchEnd;
		public UISprite PiloChipSkinNewMark;

		/// <summary>
		/// Rarity values with no entry here, such as 6, leave the rarity sprite unchanged in Set.
		/// </summary>
		private Dictionary<int, string> rarityToSpr = new Dictionary<int, string>
		{
			{7, "rank_r_p"},
			{8, "rank_r_pp"},
			{9, "rank_sr_p"},
			{10, "rank_sr_pp"},
			{5, "rank_ssr"},
		};

		public void Set(string beforeImgP, string afterImgP, int beforeRarity, int afterRarity, bool isPiloChipSkinNewMark)
		{
			// Textures load asynchronously; once loaded, each is resized to its native size and
			// centred horizontally, keeping its y and z.
			TextureLoader.SetBasename(BeforePilotTex, TextureUtil.Path.PILOT_M, beforeImgP, () => {
				BeforePilotTex.MakePixelPerfect();
				BeforePilotTex.transform.localPosition = new Vector3(0, BeforePilotTex.transform.localPosition.y, BeforePilotTex.transform.localPosition.z);
			});
			TextureLoader.SetBasename(AfterPilotTex, TextureUtil.Path.PILOT_M, afterImgP, () => {
				AfterPilotTex.MakePixelPerfect();
				AfterPilotTex.transform.localPosition = new Vector3(0, AfterPilotTex.transform.localPosition.y, AfterPilotTex.transform.localPosition.z);
			});

			IsPilotChange = false;
			if (beforeImgP != afterImgP)
			{
				IsPilotChange = true;
			}

			IsRainbowAnim = false;
			// A result rarity of 5 or 6 turns on the rainbow animation; for example, evolving to 5
			// sets it and evolving to 9 does not.
			if (afterRarity == 5 || afterRarity == 6)
			{
				IsRainbowAnim = true;
			}

			if (rarityToSpr.ContainsKey(beforeRarity))
			{
				BeforeRarity.spriteName = rarityToSpr[beforeRarity];
			}
			if (rarityToSpr.ContainsKey(afterRarity))
			{
				AfterRarity.spriteName = rarityToSpr[afterRarity];
			}

			if (PiloChipSkinNewMark != null) {
				PiloChipSkinNewMark.gameObject.SetActive(isPiloChipSkinNewMark);
			}
		}

		public void SetButton(Action onSkip, Action onTouch)
		{
			// Both buttons play the OK sound before the optional callback, so a null callback only
			// plays the sound.
			this.SkipBtn.onClick = (GameObject go) => {
				SeManager.PlaySE(SECommonDef.BUTTON_OK,false);
				if (onSkip != null) onSkip();
			};

			this.SkipBtn.gameObject.SetActive(true);

			this.TouchEnd.onClick = (GameObject go) => {
				SeManager.PlaySE(SECommonDef.BUTTON_OK,false);
				if (onTouch != null) onTouch();
			};
			this.TouchEnd.GetComponent<Collider>().enabled = false;
			this.TouchAnim.gameObject.SetActive(false);
		}

		public void TapEnalbe()
		{
			this.TouchEnd.GetComponent<Collider>().enabled = true;
			this.TouchAnim.gameObject.SetActive(true);
			this.TouchAnim.Play();
		}

		public void SetActiveSkipBtn(bool isActive)
		{
			if (SkipBtn != null) {
				SkipBtn.gameObject.SetActive(isActive);
			}
		}
	}
}
