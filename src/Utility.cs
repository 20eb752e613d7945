/*
 * Static helpers for a Unity project: searching a GameObject hierarchy, converting objects to and
 * from bytes, structs and XML, sorting Dictionary and Hashtable entries, testing membership
 * between string arrays, MD5 hashing, and per-frame interpolation factors that do not depend on
 * frame rate. Most hierarchy searches collect GetComponentsInChildren<Transform>() from the root
 * and return the first match; that list starts with the root and, with this overload, skips
 * inactive objects. The BinaryFormatter helpers swallow exceptions and return null, so null can
 * mean either no data or a failure. Apart from the MD5 instance behind GetMD5Value, the methods
 * share no state.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Collections;		//ArrayList, Hashtable
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;


/// <summary>
/// ユーティリティ集 
/// </summary>
public class Utility 
{
	/// <summary> MD5取得用</summary>
	private static MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();


	//-------------------------------- GameObject操作系 -----------------

	/// <summary>
	/// 指定した階層の中に存在するGameObjectを検索する
	/// </summary>
	public static GameObject FindGameObject( GameObject root, string search_name )
	{
		// Returns the first active object named search_name, root included, or null. Names are
		// compared exactly with ==, so "Body" does not match "body".
		if( root == null ){ return null; }

		GameObject go = null;

		Transform[] tts = root.GetComponentsInChildren<Transform>();

		foreach( var tt in tts )
		{
			GameObject g = tt.gameObject;
			if( g.name == search_name )
			{
				go = g;
				break;
			}
		}

		return go;
	}

	/// <summary>
	/// 指定した階層の中に存在するGameObjectを検索する
	/// </summary>
	public static GameObject FindGameObject( Transform root, GameObject go )
	{
		// Acts as a membership test: returns go itself when go is root or an active descendant of
		// it, otherwise null.
		if( root == null ){ return null; }

		Transform[] tts = root.GetComponentsInChildren<Transform>();

		foreach( Transform tt in tts ){
			if( go == tt.gameObject ){
				return tt.gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// TagからGameObjectを検索する
	/// </summary>
	public static GameObject FindGameObjectWithTag( GameObject root, string tag )
	{
		// Returns the first active object, root included, whose tag string equals tag; null if
		// none matches or root is null.
		if( root == null ){ return null; }

		GameObject gameObject = null;

		Transform[] tts = root.GetComponentsInChildren<Transform>();

		foreach( Transform tt in tts )
		{
			GameObject obj = tt.gameObject;
			if( obj.tag != tag ){ continue; }
			gameObject = obj;
			break;
		}
		
		return gameObject;
	}

	/// <summary>
	/// objの中に存在するGameObject一覧を取り出す
	/// </summary>
	public static GameObject[] FindGameObjects( GameObject obj )
	{
		// Element 0 is obj itself, followed by its active descendants in the order
		// GetComponentsInChildren returns them.
		if( obj == null ){ return null; }

		Transform[] ary = obj.GetComponentsInChildren<Transform>();
		GameObject[] go_array = new GameObject[ ary.Length ];
		for( int i=0; i<ary.Length; ++i ){
			go_array[i] = ary[i].gameObject;
		}

		return go_array;
	}
	
	/// <summary>
	/// 指定したGameObject中を走査しながら"search_name"を検索する
	/// </summary>
	public static Transform FindTransform( Transform root, string search_name )
	{
		// String.Compare without options is case-sensitive and culture-sensitive; the first match
		// in the active hierarchy, root included, wins.
		if( root == null ){ return null; }

		Transform transform = null;

		Transform[] tts = root.GetComponentsInChildren<Transform>();

		foreach( Transform tt in tts )
		{
			if( String.Compare( tt.name, search_name ) == 0 )
			{
				transform = tt;
				break;
			}
		}

		return transform;
	}
	
	/// <summary>
	/// trsの中に存在するTransform一覧を取り出す
	/// </summary>
	public static Transform[] FindTransforms( Transform trs )
	{
		// trs must not be null; there is no null check here.
		return trs.GetComponentsInChildren<Transform>();
	}


	/// <summary>
	/// 子階層も含めた中から、指定したクラス型のComponentを探して返す
	/// </summary>
	public static T FindComponent<T>( Transform root ) where T : MonoBehaviour
	{
		// Depth-first search: the root first, then each child subtree in order. Iterating a
		// Transform visits children whether active or not, so unlike the GetComponentsInChildren
		// searches this can return a component on an inactive object.
		T script = root.GetComponent<T>();
		if( script != null ){ return script; }
		
		foreach( Transform t in root )
		{
			script = Utility.FindComponent<T>( t );
			if( script != null ){ return script; }
		}	

		return null;
	}
	
	/// <summary>
	/// 指定した型の出力
	/// </summary>
	public static T FindTypeObject<T>( Transform parent, string obj_path ) where T : Component
	{
		// obj_path is resolved by Transform.Find relative to parent, e.g. "Panel/Button"; null
		// comes back when either the path or the component is missing.
		Transform find_transform = parent.Find( obj_path );
		if( find_transform == null ){ return null; }
		return find_transform.GetComponent<T>();
	}
	
	/// <summary>
	/// アタッチしているGameObjectを複製する。
	/// </summary>
	public static T InstantiateTypeObject<T>( GameObject resource ) where T : Component
	{
		// Only the clone's root object is asked for T; a T deeper inside the clone is not found.
		GameObject go = GameObject.Instantiate( resource ) as GameObject;
		if( go == null ){ return null; }
		return go.GetComponent<T>();
	}

	/// <summary>
	/// 対象のゲームオブジェクトと、その子供を全て指定したLayerにする
	/// </summary>
	public static void SetLayerRecursively( GameObject go, int layer )
	{
		// Inactive descendants are not in this overload's array, so they keep their previous
		// layer.
		Transform[] tts = go.GetComponentsInChildren<Transform>();
		foreach( Transform tt in tts ){
			tt.gameObject.layer = layer;
		}
	}

	//	========================== クラスのシリアライズ/デシリアライズ ===================

	//-------------------------------- バイナリで保存・復元 -----------------

	/// <summary>
	/// オブジェクトをバイナリに変換する。 
	/// BinaryFormatter(オブジェクトをバイナリに変換してくれるクラス)を使用する
	/// </summary>
	public static byte[] Object2Byte( object obj )
	{
		// Any serialization failure, such as a type without [Serializable], is swallowed and
		// reported as null, the same result as a null input.
		if( obj == null ){ return null; }

		try{
			MemoryStream ms = new MemoryStream();

			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize( ms, obj );

			return ms.ToArray();
		}catch( Exception ){
		}
		return null;
	}
	
	/// <summary>
	/// バイナリをオブジェクトに変換する。 
	/// BinaryFormatter(オブジェクトをバイナリに変換してくれるクラス)を使用する
	/// </summary>
	public static object Byte2Object( byte[] buf )
	{
		// Null, empty and undeserializable buffers all yield null.
		if( buf == null || buf.Length <= 0 ){ return null; }
		
		try{
			MemoryStream ms = new MemoryStream(buf);
			BinaryFormatter bf = new BinaryFormatter();
			return ( bf.Deserialize(ms) );
		}catch( Exception ){
		}
		return null;
	}

	/// <summary>
	/// クラスのディープコピー 
	/// </summary>
	public static T SerializableDeepCopy<T>( T target ) where T : class
	{
		// This check runs before the try, so its InvalidOperationException reaches the caller;
		// later failures return null instead.
		bool result = typeof(T).GetCustomAttributes( typeof(SerializableAttribute), true ).Any();
		if( result == false )
		{
			// 指定の型はSerializable属性を持っていない
			throw new InvalidOperationException( "target class is not support! define System.SerializableAttribute" );
		}

		try{
			using( MemoryStream stream = new MemoryStream() )
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize( stream, target );
				// Rewinding is required because Serialize leaves the position at the end of the
				// stream; deserializing from there would fail and return null.
				stream.Seek( 0, SeekOrigin.Begin );
				return formatter.Deserialize( stream ) as T;
			}
		}catch( Exception ){
		}

		return null;
	}

	//------------ structやclassで表現されたデータの変換系 -----------------

	/// <summary>
	/// struct(class)からbyteの配列を生成する。
	/// </summary>
	/// <param name='str_data'>Object.</param>
	public static byte[] Struct2Byte( object str_data )
	{
		// Marshal.SizeOf gives the unmanaged size including layout padding. For a sequential
		// struct of an int and a byte it is 8 with default packing, so the array can be longer
		// than the sum of the fields.
		int size = Marshal.SizeOf( str_data ); 

		IntPtr ip = Marshal.AllocHGlobal( size );

		byte[] bs = new byte[ size ];

		try
		{
			// fDeleteOld is false because the block was just allocated and holds no earlier
			// structure to release. The finally frees the unmanaged block even if marshalling
			// throws.
			Marshal.StructureToPtr( str_data, ip, false ); 

			Marshal.Copy( ip, bs, 0, size );
		}
		finally
		{
			if( IntPtr.Zero != ip ){ Marshal.FreeHGlobal( ip ); }
		}

		return bs;
	}

	/// <summary>
	/// byteの配列からstructに変換する。
	/// </summary>
	/// <param name='buf'>Object.</param>
	/// <typeparam name='T'>The 1st type parameter.</typeparam>
	public static T Byte2Struct<T>( byte[] buf )
	{
		T obj;

		// buf must hold at least Marshal.SizeOf(T) bytes from offset 0, or Marshal.Copy throws;
		// extra trailing bytes are ignored.
		IntPtr ip = Marshal.AllocHGlobal( Marshal.SizeOf( typeof(T) ) );

		try
		{
			Marshal.Copy(buf, 0, ip, Marshal.SizeOf(typeof(T)));

			obj = (T)Marshal.PtrToStructure( ip, typeof(T) );
		}
		finally
		{
			if( IntPtr.Zero != ip ){ Marshal.FreeHGlobal( ip ); }
		}

		return obj;
	}

	/// <summary>
	/// byteの配列からstructに変換する。
	/// </summary>
	/// <param name='buf'>Object.</param>
	/// <param name='type'>Type.</param>
	public static object Byte2Struct( byte[] buf, System.Type type )
	{
		object obj;

		// Same steps as the generic overload, but the type is chosen at run time and the boxed
		// result must be cast by the caller.
		int size = Marshal.SizeOf(type);

		IntPtr ip = Marshal.AllocHGlobal( size );

		try
		{
			Marshal.Copy(buf, 0, ip, size);
		
			obj = Marshal.PtrToStructure( ip, type );
		}
		finally
		{
			if( IntPtr.Zero != ip ){ Marshal.FreeHGlobal( ip ); }
		}

		return obj;
	}


	//========================== XMLのシリアライズ/デシリアライズ ===================

	//-------------------------------- XMLで保存・復元 -----------------
	
	/// <summary>
	/// パラメータ保存用
	/// </summary>
	public static string ConvertObjectToXmlString( object obj )
	{
		//XMLシリアル化クラスを生成
		string str;
		System.IO.MemoryStream writer = new MemoryStream();

		//XmlSerializerオブジェクトを作成
		//オブジェクトの型を指定する
		XmlSerializer serializer = new XmlSerializer( obj.GetType() );

		//シリアル化し、文字列に変換する
		serializer.Serialize( writer, obj );
		// GetBuffer returns the stream's whole internal buffer, which is usually longer than the
		// data, so decoding is limited to writer.Length bytes.
		str = System.Text.Encoding.GetEncoding("utf-8").GetString( writer.GetBuffer(), 0, (int)writer.Length );
		writer.Close();

		return str;
	}
	
	/// <summary>
	/// パラメータ復元用
	/// </summary>
	public static T ConvertXmlStringToObject<T>( string str )
	{
		//XMLシリアル化クラスを生成
		byte[] buf = System.Text.Encoding.GetEncoding("utf-8").GetBytes( str );
		// The string is re-encoded as UTF-8 and read back as T. Malformed XML or an unexpected
		// root element makes Deserialize throw, and nothing here catches it.
		System.IO.MemoryStream reader = new MemoryStream( buf );

		//XmlSerializerオブジェクトを作成
		//オブジェクトの型を指定する
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		
		//逆シリアル化して読み込む
		T obj = (T)serializer.Deserialize( reader );
		reader.Close();
		return obj;
	}
	
	/// <summary>
	/// パラメータを保存したい時 
	/// バイナリにすると凄く速い(特にAndroid）XMLだと遅いので別な手を考えないとやばそう
	/// </summary>
	public static void ConvertObjectToXmlFile( object obj, string fileName )
	{
		// Output uses tab indentation and UTF-8, and FileMode.Create replaces any existing file of
		// that name.
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.IndentChars = "\t";
		settings.Encoding = System.Text.Encoding.UTF8;

		//XMLシリアル化クラスを生成
		FileStream writer = new System.IO.FileStream( fileName, FileMode.Create );
		XmlWriter xw = XmlWriter.Create( writer, settings );

		//XmlSerializerオブジェクトを作成
		//オブジェクトの型を指定する
		XmlSerializer serializer = new XmlSerializer( obj.GetType() );

		//シリアル化し、XMLファイルに保存する
		serializer.Serialize( xw, obj );
		writer.Close();
	}
	
	/// <summary>
	/// パラメータを復元したい時 
	/// </summary>
	public static T ConvertXmlFileToObject<T>( string fileName )
	{
		//XMLシリアル化クラスを生成
		FileStream reader = new FileStream( fileName, FileMode.Open );

		//XmlSerializerオブジェクトを作成
		//オブジェクトの型を指定する
		XmlSerializer serializer = new XmlSerializer( typeof( T ) );
		
		//XMLファイルから逆シリアル化して読み込む
		T obj = (T)serializer.Deserialize( reader );
		// FileMode.Open throws if fileName does not exist, and deserialization errors propagate to
		// the caller.
		reader.Close();
		return obj;
	}

	/// <summary>
	/// 配列データのxmlファイルへの保存 
	/// </summary>
	public static void ConvertArrayToXmlFile<T>( T[] dataArray, string fileName )
	{
		// The whole array is written under a single root element for T[], so
		// ConvertXmlFileToArray<T> with the same T reads it back.
		XmlSerializer serializer = new XmlSerializer( typeof(T[]) );
		FileStream writer = new FileStream( fileName, FileMode.Create );
		serializer.Serialize( writer, dataArray );
		writer.Close();
	}

	/// <summary>
	/// 配列データのxmlファイルからの読み込み 
	/// </summary>
	public static T[] ConvertXmlFileToArray<T>( string fileName )
	{
		// Expects the layout written by ConvertArrayToXmlFile; FileMode.Open throws if the file is
		// missing.
		XmlSerializer serializer = new XmlSerializer( typeof(T[]) );
		FileStream reader = new FileStream( fileName, FileMode.Open );

		//XMLファイルから逆シリアル化して読み込む
		T[] tag = (T[])serializer.Deserialize( reader );
		reader.Close();
		return tag;
	}


	//========================== ソート・検索 ===================

	//--------------------------------------
	// Dictionaryの内容を値でソートして、リストにしたものを返す
	//--------------------------------------
	
	//! 昇順用
	private class ListValueSorter1<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TValue : IComparable<TValue>
	{
		public int Compare( KeyValuePair<TKey, TValue> kvp1, KeyValuePair<TKey, TValue> kvp2 )
		{
			// Orders pairs by value, ascending.
			return kvp1.Value.CompareTo( kvp2.Value );
		}
	}

	//! 降順用
	private class ListValueSorter2<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TValue : IComparable<TValue>
	{
		public int Compare( KeyValuePair<TKey, TValue> kvp1, KeyValuePair<TKey, TValue> kvp2 )
		{
			// Negating the comparison reverses the order: values 3, 1, 2 sort to 3, 2, 1.
			return kvp1.Value.CompareTo( kvp2.Value ) * -1;
		}
	}

	/// <summary>
	/// リストを作成
	/// </summary>
	public static List< KeyValuePair<TKey, TValue> > SortByValue<TKey, TValue>(Dictionary<TKey, TValue> dict, bool mode ) where TValue : IComparable<TValue>
	{
		// The pairs are copied in the dictionary's enumeration order before sorting. List.Sort is
		// not stable, so entries with equal values may come out in either order. A null dict
		// throws here, outside the try.
		List< KeyValuePair<TKey, TValue> > list_null = new List< KeyValuePair<TKey, TValue> >( dict );
		try{
			// mode true sorts ascending, false descending. Any exception during the sort is
			// swallowed and the list is still returned.
			if( mode == true ){
				//! 昇順
				list_null.Sort( new ListValueSorter1<TKey, TValue>() );
			}else{
				//! 降順
				list_null.Sort( new ListValueSorter2<TKey, TValue>() );
			}
		}catch{
		}

		return list_null;
	}
	
	//--------------------------------------
	// Dictionaryの内容をキーでソートして、リストにしたものを返す
	//--------------------------------------

	//! 昇順用
	private class ListKeySorter1<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TKey : IComparable<TKey>
	{
		public int Compare( KeyValuePair<TKey, TValue> kvp1, KeyValuePair<TKey, TValue> kvp2 )
		{
			// Orders pairs by key, ascending.
			return kvp1.Key.CompareTo( kvp2.Key );
		}
	}

	//! 降順用
	private class ListKeySorter2<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TKey : IComparable<TKey>
	{
		public int Compare( KeyValuePair<TKey, TValue> kvp1, KeyValuePair<TKey, TValue> kvp2 )
		{
			// Negated key comparison gives descending key order.
			return kvp1.Key.CompareTo( kvp2.Key ) * -1;
		}
	}

	/// <summary>
	/// リストを作成
	/// </summary>
	public static List< KeyValuePair<TKey, TValue> > SortByKey<TKey, TValue>(Dictionary<TKey, TValue> dict, bool mode ) where TKey : IComparable<TKey>
	{
		// Dictionary keys are unique, so unlike sorting by value the result has one fixed order
		// for each mode.
		List< KeyValuePair<TKey, TValue> > list_null = new List< KeyValuePair<TKey, TValue> >( dict );
		try{
			if( mode == true ){
				//! 昇順
				list_null.Sort( new ListKeySorter1<TKey, TValue>() );
			}else{
				//! 降順
				list_null.Sort( new ListKeySorter2<TKey, TValue>() );
			}
		}catch{
		}

		return list_null;
	}

	//--------------------------------------
	// Hashtableの内容を値でソートして、ArrayListにしたものを返す
	//--------------------------------------

	//! 昇順用
	private class ValueSorter1<TKey, TValue> : IComparer where TValue : IComparable
	{
		public int Compare( object x, object y )
		{
			TValue x_v, y_v;
			// Each item is a DictionaryEntry; a value that is not a TValue makes the cast throw,
			// and SortByValue catches that.
			x_v = (TValue)((DictionaryEntry)x).Value;
			y_v = (TValue)((DictionaryEntry)y).Value;
			return x_v.CompareTo( y_v );
		}
	}

	//! 降順用
	private class ValueSorter2<TKey, TValue> : IComparer where TValue : IComparable
	{
		public int Compare( object x, object y )
		{
			TValue x_v, y_v;
			x_v = (TValue)((DictionaryEntry)x).Value;
			y_v = (TValue)((DictionaryEntry)y).Value;
			return x_v.CompareTo( y_v ) * -1;
		}
	}

	/// <summary> Hashtable ⇒ ArrayList に変換し、modeに従ってソート </summary>
	public static ArrayList SortByValue<TKey, TValue>(Hashtable dict, bool mode ) where TValue : IComparable
	{
		// ArrayList built from a Hashtable holds its DictionaryEntry items in the table's
		// enumeration order, which the comparers then unpack.
		ArrayList list_null = new ArrayList( dict );
		try{
			if( mode == true ){
				//! 昇順
				list_null.Sort( new ValueSorter1<TKey, TValue>() );
			}else{
				//! 降順
				list_null.Sort( new ValueSorter2<TKey, TValue>() );
			}
		}catch{
		}
		
		return list_null;
	}

	//--------------------------------------
	// Hashtableの内容をキーでソートして、ArrayListにしたものを返す
	//--------------------------------------
	
	//! 昇順用
	private class KeySorter1<TKey, TValue> : IComparer where TKey : IComparable
	{
		public int Compare( object x, object y )
		{
			TKey x_v, y_v;
			// Same unpacking as ValueSorter1, but on the entry's key.
			x_v = (TKey)((DictionaryEntry)x).Key;
			y_v = (TKey)((DictionaryEntry)y).Key;
			return x_v.CompareTo( y_v );
		}
	}
	
	//! 降順用
	private class KeySorter2<TKey, TValue> : IComparer where TKey : IComparable
	{
		public int Compare( object x, object y )
		{
			TKey x_v, y_v;
			x_v = (TKey)((DictionaryEntry)x).Key;
			y_v = (TKey)((DictionaryEntry)y).Key;
			return x_v.CompareTo( y_v ) * -1;
		}
	}
	
	/// <summary> Hashtable ⇒ ArrayList に変換し、modeに従ってソート </summary>
	public static ArrayList SortByKey<TKey, TValue>( Hashtable dict, bool mode ) where TKey : IComparable
	{
		// Hashtable keys are unique, so the ascending and descending results are exact reverses of
		// each other.
		ArrayList list_null = new ArrayList( dict );
		try{
			if( mode == true ){
				//! 昇順
				list_null.Sort( new KeySorter1<TKey, TValue>() );
			}else{
				//! 降順
				list_null.Sort( new KeySorter2<TKey, TValue>() );
			}
		}catch{
		}
		
		return list_null;
	}


	//============================ 文字列の論理演算 ====================

	/// <summary>
	/// A,Bが共に参照可能か調べる
	/// </summary>
	public static bool IsExistAnd(string[] strA, string[] strB)
	{
		// Returns true only when every element of strB occurs in strA; null or empty arrays return
		// false.
		if (strA == null){
			return false;
		}
		
		if (strB == null){
			return false;
		}

		if (strA.Length <= 0){
			return false;
		}
		
		if (strB.Length <= 0){
			return false;
		}
		
		// A strB longer than strA returns false before any search.
		if (strA.Length < strB.Length){
			return false;
		}
		
		///! 存在チェック
		for (int i = 0; i < strB.Length; i++)
		{
			// Example: strA {"a","b","c"} and strB {"c","a"}: "c" is found at j=2 and "a" at j=0,
			// so the result is true. strB {"c","d"} returns false once "d" is not found.
			bool flag = false;
			for (int j = 0; j < strA.Length; j++)
			{
				if (string.Compare(strA[j], strB[i]) != 0){
					continue;
				}

				flag = true;
				break;
			}

			if (flag == false){
				return false; // 存在しなかった場合、Falseを返す
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// A,Bのどちらかが参照可能か調べる
	/// </summary>
	public static bool IsExistOr(string[] strA, string[] strB)
	{
		// Returns true as soon as any element of strB occurs in strA; null or empty arrays give
		// false. Example: strA {"a"} and strB {"z","a"} return true at the second element.
		if (strA == null)
		{
			return false;
		}
		
		if (strB == null)
		{
			return false;
		}

		if (strA.Length <= 0){
			return false;
		}
		
		if (strB.Length <= 0){
			return false;
		}
		
		///! 存在チェック
		for (int i = 0; i < strB.Length; i++)
		{
			bool flag = false;
			for (int j = 0; j < strA.Length; j++)
			{
				if (string.Compare(strA[j], strB[i]) != 0){
					continue;
				}

				flag = true;
				break;
			}
			
			if (flag == true){
				return true; // 存在した場合、Trueを返す
			}
		}
		
		return false;
	}

	/// <summary>
	/// strBがstrAと被っていないか
	/// </summary>
	public static bool IsExistInverse(string[] strA, string strB)
	{
		// Returns true when strB does not occur in strA, but a null or empty strA returns false.
		// Example: strA {"a","b"} with "c" gives true, with "b" gives false.
		if (strA == null)
		{
			return false;
		}

		if (strA.Length <= 0){
			return false;
		}
		
		///! 存在チェック
		for (int i = 0; i < strA.Length; i++)
		{
			if (string.Compare(strA[i], strB) == 0){
				return false; // 存在した場合、Falseを返す
			}
		}
		
		return true;
	}


	//============================ MD5 ====================

	/// <summary>
	/// 文字列からMD5ハッシュ値の取得
	/// </summary>
	public static byte[] GetMD5Value( string str )
	{
		// The string is hashed as its UTF-8 bytes.
		byte[] byteValue = System.Text.Encoding.UTF8.GetBytes( str );
		return ( GetMD5Value(byteValue) );
	}
	
	/// <summary>
	/// MD5ハッシュ値の取得
	/// </summary>
	public static byte[] GetMD5Value( byte[] byteValue )
	{
		// Uses the static provider shared by all calls; an MD5 digest is always 16 bytes.
		byte[] chips = crypto.ComputeHash( byteValue );
		return chips;
	}

	/// <summary>
	/// 16進数変換文字列の取得
	/// </summary>
	public static string GetMD5String( string str )
	{
		byte[] chips = GetMD5Value( str );
		
		StringBuilder sb = new StringBuilder();
		for( int i=0; i<chips.Length; i++ ){
			// Convert.ToString(b, 16) drops the leading zero for bytes below 16, so a '0' is added
			// first. 0x0A becomes "0a" and 0xFF "ff", giving 32 lowercase hex characters.
			if( chips[ i ] < 16 ){ sb.Append( '0' ); }
			sb.Append( Convert.ToString(chips[i], 16) );
		}
		
		return sb.ToString();
	}

	/// <summary>
	/// ファイルからMD5ハッシュ値の取得
	/// </summary>
	public static string GetFileMD5String( string filePath )
	{
		// A missing file returns string.Empty instead of throwing.
		if( !File.Exists( filePath ) ){ return string.Empty; }

		StringBuilder sb = new StringBuilder();

		using( FileStream fs = new FileStream( filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read ) )
		using( BinaryReader reader = new BinaryReader( fs ) )
		{
			// The whole file is read into memory before hashing.
			byte[] binary = reader.ReadBytes( (int)fs.Length );

			using(MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				byte[] result = md5.ComputeHash(binary);
				for (int i = 0; i < result.Length; i++){
					// X2 gives uppercase hex, so for the same bytes this differs in case from
					// GetMD5String; compare the two case-insensitively.
					sb.Append(string.Format("{0:X2}", result[i]));
				}
			}
		}

		return sb.ToString();
	}


	//============================ 補間値計算 ====================

	/// <summary>
	/// 画面クリックして拡大縮小させる等で使用します
	/// 毎フレーム呼ぶことで対象に対して補間を行うことが出来ます
	/// </summary>
	/// <param name="factor"></param>
	/// <returns></returns>
	public static float GetLerpFactorAtFrame( float factor )
	{
		// 0.016666668 is 1/60 s, so the exponent counts elapsed 60 fps frames, and the clamped
		// factor is the share of the remaining gap closed per such frame. Example: factor 0.1 at
		// deltaTime 1/30 gives 1 - 0.9^2 = 0.19, the same as two 60 fps steps.
		return( 1.0f - Mathf.Pow( 1.0f - Mathf.Clamp01( factor ), Time.deltaTime / 0.016666668f ) );
	}


	/// <summary>
	/// 毎フレーム係数をかけることで、1=>0.5=>0み切るな変化をさせることが出来る
	/// </summary>
	/// <param name="factor"></param>
	/// <returns></returns>
	public static float GetFactorAtFrame( float factor )
	{
		// Per-frame multiplier for decay: factor 0.5 gives 0.5 at 60 fps and 0.25 at 30 fps.
		// Multiplying a value by it every frame therefore halves the value every 1/60 s, whatever
		// the frame rate.
		return( Mathf.Pow( Mathf.Clamp01( factor ), Time.deltaTime / 0.016666668f ) );
	}
}
