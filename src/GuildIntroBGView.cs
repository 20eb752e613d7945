/*
 * Background panel for the guild intro screens, hidden from Awake on.
 */
using UnityEngine;

public class GuildIntroBGView : ObjectGroupTransformerBaseView {

#pragma warning disable 0414
	[SerializeField] private UITexture texBG			= null;
#pragma warning restore 0414

	void Awake() {
		WindowOut();
	}
}
