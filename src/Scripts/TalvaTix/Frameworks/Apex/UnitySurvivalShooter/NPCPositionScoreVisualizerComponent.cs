/*
 * Debug visualizer for MoveToBestPosition. It reads the candidate positions sampled into
 * NPCContext and shows their scores as screen labels and as coloured gizmo spheres in the scene.
 */
using System.Collections.Generic;
using Apex.Serialization;
using UnityEngine.AI;

namespace Apex.UnitySurvivalShooter
{
  using AI;
  using AI.Components;
  using AI.Visualization;
  using UnityEngine;

  /// <summary>
  /// Class to help debug position scores db
  /// </summary>
  public sealed class NPCPositionScoreVisualizerComponent : ActionWithOptionsVisualizerComponent<MoveToBestPosition, UnityEngine.Vector3>
  {
    #region Overrides of ActionWithOptionsVisualizerComponent<MoveToBestPosition,Vector3>
    public NPCPositionScoreVisualizerComponent()
    {
    }

    protected override System.Collections.Generic.IList<UnityEngine.Vector3> GetOptions(Apex.AI.IAIContext context)
    {
      // The context must be an NPCContext; any other type throws on the cast.
      NPCContext actualContext = (NPCContext) context;
      return actualContext.sampledPositions;
    }

    //visualize scores in screen space
    protected override void DrawGUI(System.Collections.Generic.IList<Apex.AI.ScoredOption<UnityEngine.Vector3>> data)
    {
      var mainCam = UnityEngine.Camera.main;
      if (mainCam == null)
      {
        return;
      }

      foreach (var kvp in data)
      {
        float score = kvp.score;
        Vector3 pos = mainCam.WorldToScreenPoint(kvp.option);
        // Screen coordinates grow upward while GUI coordinates grow downward, so y is flipped.
        pos.y = Screen.height - pos.y;

        // Label colour shows only the sign: red below zero, black at zero, green above.
        if (score < 0f)
          GUI.color = Color.red;
        else if (score == 0f)
          GUI.color = Color.black;
        else
          GUI.color = Color.green;


        var label = new GUIContent(score.ToString("F0"));
        var size = new GUIStyle(GUI.skin.label).CalcSize(label);
        GUI.Label(new Rect(pos.x, pos.y, size.x, size.y), label);
      }
    }

    //visualize scores on map
    protected override void DrawGizmos(System.Collections.Generic.IList<Apex.AI.ScoredOption<UnityEngine.Vector3>> data)
    {
      // maxScore starts at 0, so when every score is negative the range runs from the lowest score
      // up to 0.
      float maxScore = 0f;
      float minScore = float.PositiveInfinity;

      //first find the min and max score
      foreach (var kvp in data)
      {
        float score = kvp.score;
        if (score > maxScore)
        {
          maxScore = score;
        }

        if (score < minScore)
        {
          minScore = score;
        }
      }

      float range = maxScore - minScore;

      foreach (var kvp in data)
      {
        Vector3 pos = kvp.option;
        float score = kvp.score;
        float localScore = score - minScore;
        Gizmos.color = GetColor(localScore, range);

        Gizmos.DrawSphere(pos, 0.25f);
      }
    }

    /// <summary>
    /// score is the offset above the minimum and maxScore is the full range. A zero range paints
    /// every point green; otherwise the top score is cyan. Example: with scores from -5 to 5, a
    /// score of 0 gives 0.5, so the colour is half red and half green at 0.2 alpha.
    /// </summary>
    private static UnityEngine.Color GetColor(float score, float maxScore)
    {
      if (maxScore <= 0f)
      {
        return Color.green;
      }

      if (score == maxScore)
      {
        return Color.cyan;
      }

      //color between green -> yellow -> red

      float localScorePercentage = score / maxScore;

      return new Color(1 - localScorePercentage, localScorePercentage, 0, 0.2f);
    }

    #endregion
  }
}
