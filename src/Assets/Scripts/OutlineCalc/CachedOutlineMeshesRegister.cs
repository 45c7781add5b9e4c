/*
 * Keeps a registry that links each source mesh to a generated outline mesh, stored in an asset
 * loaded from Resources. The first read of Resource loads and times the asset, logs the time, and
 * builds a lookup dictionary from the serialized bindings list. Lookups then go through that
 * dictionary, and Add appends a binding and rebuilds the dictionary from scratch. The asset must
 * exist under a Resources folder with that exact name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using System;
using LannovanRandomUtils;
using Debug = UnityEngine.Debug;


[CreateAssetMenu]
public class CachedOutlineMeshesRegister : ScriptableObject {
	public List<CachedOutlineMesh> bindings = new List<CachedOutlineMesh>();
	/// <summary>
	/// Unity does not serialize this dictionary, so it is rebuilt from bindings after loading and
	/// after every Add.
	/// </summary>
	public Dictionary<Mesh, CachedOutlineMesh> readFromDict = new Dictionary<Mesh, CachedOutlineMesh>();

    static CachedOutlineMeshesRegister m_Resource = null;

    public static CachedOutlineMeshesRegister Resource
    {
        get {
			if(m_Resource == null) {
				Stopwatch loadingTime = Stopwatch.StartNew();
				m_Resource = Resources.Load<CachedOutlineMeshesRegister>("CachedOutlineMeshesRegister");
				string s = "CachedOutlineMeshesRegister loading took " + loadingTime.ElapsedMilliseconds + " ms";
				Debug.Log(s);
				if(DrarenixGenericDebugButton.debugOutlinePerf) {
					DrarenixImportantLog.Log(s);
				}
				m_Resource.RefreshDict();
			}
			return m_Resource;
		}
    }

	void RefreshDict() {
		readFromDict.Clear();
		foreach(var item in bindings) {
			// Dictionary.Add throws on a repeated key, so every binding must have its own
			// originalMesh.
			readFromDict.Add(item.originalMesh, item);
		}
	}
	public CachedOutlineMesh GetCachedFor(Mesh inMesh) {
		if(readFromDict.ContainsKey(inMesh)) return readFromDict[inMesh];
		else {
			Debug.LogWarning("CachedOutlineMeshesRegister GetCachedFor: no outline mesh for "+inMesh, inMesh);
			return null;
		}
	}
	public void Add(Mesh origMesh, Mesh genMesh) {
		// The random suffix gives each generated mesh a distinct name even when the same source
		// mesh is processed more than once.
		genMesh.name = origMesh.name + "_genOutlineMesh_" + UnityEngine.Random.value;
		Debug.LogWarning("CachedOutlineMeshesRegister Add: adding cached "+origMesh+" "+genMesh, genMesh);
		CachedOutlineMesh cached = new CachedOutlineMesh();
		cached.originalMesh = origMesh;
		cached.outlineMesh = genMesh;
		// Ticks of the local clock, in 100-nanosecond units.
		cached.generatedAtTime = DateTime.Now.Ticks;
		bindings.Add(cached);
		RefreshDict();
	}
}

[System.Serializable]
public class CachedOutlineMesh {
	public Mesh originalMesh;
	public Mesh outlineMesh;
	public long generatedAtTime;
}
