/*
 * An IMGUI test screen for the enhancement animation. It lets you type a base id and before and
 * after exp, choose up to ten material rarities and a result type, then starts
 * EnhancedAnimController without cross-omega. isPlayingAnim hides the form during playback; the
 * onFinished callback clears it, and so does the Back button, which also clears the panel group.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnhancedDebugMain : MonoBehaviour
{
    /// <summary>
    /// -1 means no material in that row; a picked cell stores its index in selStrings, so C through
    /// UR become 1 through 6, and picking "NONE" stores 0, which is still sent as a material.
    /// </summary>
    private int[] rarity = new int[10]{ -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    private bool isPlayingAnim;
    private int result;
    private readonly string[] selStrings = new string[7]{ "NONE", "C", "UC", "R", "SR", "SSR", "UR" };
    /// <summary>
    /// These labels' indexes 0 to 2 are passed as the result code, matching the keys of
    /// EnhancedAnimController.ResultTypeDir.
    /// </summary>
    private readonly string[] resultSelStrs = new string[3]{ "成功", "大成功", "超成功" };
    /// <summary>
    /// Screen size is read once, when the component is created, so the start button does not follow
    /// later resolution changes.
    /// </summary>
    private float startButtonX = (float) Screen.width * 0.3f;
    private float startButtonY = (float) Screen.height * 0.3f;
    private string InputBaseId = "15500015";
    private string beforeExp = "1";
    private string afterExp = "100";

    private void Start()
    {
    }

    private void OnGUI()
    {
      // Draws nothing at all while the animation plays, including the Back button.
      if (this.isPlayingAnim)
        return;
      if (GUI.Button(new Rect((float) (Screen.width - 150), 0.0f, 150f, 50f), "Back"))
        this.SendMessageBack();
      GUILayout.Label("ベースIDを入力してください。");
      this.InputBaseId = GUILayout.TextField(this.InputBaseId);
      GUILayout.Label("before Exp");
      this.beforeExp = GUILayout.TextField(this.beforeExp);
      GUILayout.Label("after Exp");
      this.afterExp = GUILayout.TextField(this.afterExp);
      for (int index = 0; index < this.rarity.Length; ++index)
      {
        GUILayout.BeginHorizontal();
        GUILayout.Label("素材: " + (index + 1), GUILayout.Width(100f));
        this.rarity[index] = GUILayout.SelectionGrid(this.rarity[index], this.selStrings, this.selStrings.Length, "toggle");
        GUILayout.EndHorizontal();
      }
      GUILayout.BeginHorizontal();
      GUILayout.Label("成功タイプ", GUILayout.Width(100f));
      this.result = GUILayout.SelectionGrid(this.result, this.resultSelStrs, this.resultSelStrs.Length, "toggle");
      GUILayout.EndHorizontal();
      // All code below runs only on the frame the start button is pressed.
      if (!GUI.Button(new Rect(0.0f, (float) Screen.height - this.startButtonY, this.startButtonX, this.startButtonY), "start Anim"))
        return;
      List<int> intList = new List<int>();
      // Keeps only rows with a pick, in row order, so for example rows 2 and 5 give a two-element
      // array.
      foreach (int num in this.rarity)
      {
        if (num != -1)
          intList.Add(num);
      }
      if (intList.Count == 0)
      {
        CommonDialog.ShowOKDialog(null, "素材を選択してください。", "OK", null, null, null, false, null);
      }
      else
      {
        this.isPlayingAnim = true;
        // int.Parse throws on empty or non-numeric text in any of the three fields, and then no
        // panel is created.
        EnhancedAnimController.CreateAnimPanel(int.Parse(this.InputBaseId), intList.ToArray(), this.result, new EnhancedAnimController.GrowthValue(int.Parse(this.beforeExp), int.Parse(this.afterExp)), false, () => this.isPlayingAnim = false);
      }
    }

    private void SendMessageBack()
    {
      // While playing, Back clears the animation group and shows the form again without calling
      // onFinished; otherwise it leaves the scene.
      if (this.isPlayingAnim)
      {
        this.isPlayingAnim = false;
        UIManager.ClearGroup("enhanced_anim");
      }
      else
        SceneManager.BackScene();
    }

    /// <summary>
    /// Values match the indexes of selStrings, except None, which is -1 like an empty row.
    /// </summary>
    public enum DebugRarityType
    {
      None = -1,
      C = 1,
      UC = 2,
      R = 3,
      SR = 4,
      SSR = 5,
      UR = 6,
    }
}
