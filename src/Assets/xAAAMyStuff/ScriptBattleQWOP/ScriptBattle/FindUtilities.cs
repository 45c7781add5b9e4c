/*
 * Gathers every component of type T on the root objects, and their children, of the loaded scenes,
 * or only of scenes whose build index matches onlySceneOfIndex. While playing, it also reads the
 * DontDestroyOnLoad scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

using UnityEngine.AI;

public class FindUtilities
{
  public static Scene dontDestroyOnLoadScene = new Scene();

  public static bool dontDestryOnLoadSceneGotten = false;
  public static List<T> FindComponentsOfType<T>(int onlySceneOfIndex = -1)
  {
    List<GameObject> rootGOs = new List<GameObject>();

    int scenesLoaded = SceneManager.sceneCount;
    for (int i = 0; i < scenesLoaded; i++)
    {
      var scene = SceneManager.GetSceneAt(i);

      // -1 means no filter. Any other value skips scenes whose buildIndex differs.
      if (onlySceneOfIndex != -1 && scene.buildIndex != onlySceneOfIndex)
      {
        continue;
      }

      AddGosFromSceneToList(scene, rootGOs);
    }

    // thanks http://answers.unity3d.com/questions/1125288/how-do-i-destroy-all-gameobjects-in-the-dontdestro.html
    if (Application.isPlaying)
    {
      if (!dontDestryOnLoadSceneGotten)
      {
        // Unity gives no direct handle to the DontDestroyOnLoad scene. A temporary object is moved
        // there, its scene is stored, and then it is destroyed immediately so it never shows up in
        // the results.
        var tempgo = new GameObject("tempDontDestroyONLoadGO");
        GameObject.DontDestroyOnLoad(tempgo);
        dontDestroyOnLoadScene = tempgo.scene;
        GameObject.DestroyImmediate(tempgo);
      }

      AddGosFromSceneToList(dontDestroyOnLoadScene, rootGOs);
    }

    List<T> objects = new List<T>();
    { // make the list itself
      foreach (var item in rootGOs)
      {
        // Passing true also includes components on inactive objects.
        T[] objects_arr = item.GetComponentsInChildren<T>(true);
        objects.AddRange(objects_arr);
      }
    }
    return objects;
  }

  static void AddGosFromSceneToList(Scene scene, List<GameObject> rootGOs)
  {
    // These checks only log. The roots are read anyway.
    if (!scene.isLoaded)
    {
      Debug.LogError(scene.name + ":!scene.isLoaded");
    }

    if (!scene.IsValid())
    {
      Debug.LogError(scene.name + ":!scene.IsValid()");
    }

    var sceneRootGOs = scene.GetRootGameObjects(); // for some reason these are null in our hidden scene
    rootGOs.AddRange(sceneRootGOs);

    return;
  }
}
