using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TalvaTix;
using UnityEngine.Audio;

public class TestGraphicsNuker {
  static IEnumerator onTick;
}
