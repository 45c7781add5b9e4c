using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TalvaTix;
using UnityEngine.Audio;
using ArticyFlowPlayerInterface;

public class TestGraphicsNuker {
  static IEnumerator onTick;
}
