/*
 * Holds one tile's kind, grid position, effect data and spawned object. Dispose drops the data and
 * object references.
 */
using System;
using UnityEngine;

namespace Stage {

	// マップタイルの位置情報
	[Serializable]
	public class MapchipsGridInfo : IDisposable {

		public ChipsKind GridKind;

		public int GridX;
		public int GridZ;

		[HideInInspector]
		public MapchipsData Data;

		[HideInInspector]
		public GameObject Prefab;

		// ---------------------------------------------------

		public MapchipsGridInfo( ChipsKind kind, int gridX, int gridZ, MapchipsData data = null, GameObject prefab = null ) {

			this.GridKind = kind;
			this.GridX = gridX;
			this.GridZ = gridZ;
			this.Data = data;
			this.Prefab = prefab;
		}

		public void Dispose() {
			
			this.Data = null;
			this.Prefab = null;
		}
	}
}
