/*
 * Declares a class that holds only one private static coroutine reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TalvaTix;

public class TestGraphicsNuker {
  static IEnumerator onTick;
}
