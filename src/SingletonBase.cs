/*
 * Keeps one static instance per component type. The first Awake claims it and runs
 * OnSingletonAwake, and later copies destroy their GameObject. OnDestroy of the claimed instance
 * clears it and runs OnSingletonDestroy, so Instance is null before the first Awake and after
 * that.
 */
using UnityEngine;

public class SingletonBase<Type> : MonoBehaviour where Type : MonoBehaviour {
   //-----------------------------------------------------------------------------
   /// <summary>
   ///   インスタンス変数
   /// </summary>
   static Type	s_Instance	= null;
   //-----------------------------------------------------------------------------
   /// <summary>
   ///   インスタンス取得プロパティ
   /// </summary>
   public static Type Instance {
      get {
         return s_Instance;
      }
   }
   //-----------------------------------------------------------------------------
   /// <summary>
   ///   Awake
   /// </summary>
   void Awake() {

      // すでに存在してたら削除
      if(s_Instance != null) {
         Destroy(this.gameObject);
         return;
      }

      // The cast yields null when the component is not a Type, and that object is destroyed too.
      s_Instance = this as Type;

      if(s_Instance == null) {
         Destroy(this.gameObject);
         return;
      }

      //　個別の初期化処理
      this.OnSingletonAwake();

      // シングルトンオブジェクトにする対象
      if(transform.parent == null) {
         // Unity applies DontDestroyOnLoad only to root GameObjects, so a child singleton stays
         // with its scene.
         DontDestroyOnLoad(this.gameObject);
      }
   }
   //-----------------------------------------------------------------------------
   /// <summary>
   ///   OnDestroy
   /// </summary>
   void OnDestroy() {
      // Destroyed duplicates never held s_Instance, so they neither clear it nor run the hook.
      if(s_Instance==this) {
         s_Instance = null;
         OnSingletonDestroy();
      }
   }

   //-----------------------------------------------------------------------------
   /// <summary>
   ///  シングルトン　Awake　関数。
   /// </summary>
   protected virtual void OnSingletonAwake (){

   }

   /// <summary>
   ///  シングルトン　OnDestroy　関数。
   /// </summary>
   protected virtual void OnSingletonDestroy (){

   }
}
