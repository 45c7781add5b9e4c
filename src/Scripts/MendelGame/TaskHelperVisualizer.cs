/*
 * Draws a LineRenderer path from a TaskCreationHelper's position through the positions of its
 * pathway entries, with a fixed offset added to each point. Update redraws it about every 0.05
 * seconds rather than every frame.
 */
using UnityEngine;
using TalvaTix.Utilities;

namespace TalvaTix
{
    public class TaskHelperVisualizer : ExtendedBehavior
    {
        public TaskCreationHelper _helper;
        public LineRenderer Line;
        public Vector3 OffsetPositions = Vector3.zero;
        TickTimer sparseUpdate = new TickTimer();

        public override void Initialize()
        {
            // These checks only log errors. Visualize's own null check is what prevents failures
            // when a reference is missing.
            if (_helper == null)
            {
                Debug.LogError(LogText.System("Missing AI Component, unable to visualize instructions!"), this);
            }
            if (Line == null)
            {
                Debug.LogError(LogText.System("Missing Line Component, unable to visualize instructions!"), this);
            }
        }

        public void Update()
        {
            // The timer starts on the first Update and is restarted after each redraw. This gives
            // at most one redraw per frame and roughly 20 per second.
            if (!sparseUpdate.Running)
                sparseUpdate.Start(0.05f);

            if (sparseUpdate.Tick(Time.deltaTime))
            {
                this.Visualize();
                sparseUpdate.Restart();
            }
        }

        public void Visualize()
        {
            if (Line == null || _helper == null)
                return;

            if (_helper.pathway.Count > 0)
            {
                Vector3[] points;
                // Within 3 units, the helper's own position replaces the first waypoint. For
                // example, with 4 waypoints and the helper 1 unit away, the line has 4 points; at
                // 5 units away it has 5, starting at the helper.
                if(Vector3.Distance(_helper.pathway[0].transform.position, _helper.transform.position) < 3f)
                {
                    // Since we appear to be near the starting position ignore generating one..
                    points = new Vector3[_helper.pathway.Count];
                    points[0] = _helper.transform.position + OffsetPositions;
                    for (int i = 1; i < _helper.pathway.Count; i++)
                    {
                        points[i] = _helper.pathway[i].transform.position + OffsetPositions;
                    }
                }
                else
                {
                    points = new Vector3[_helper.pathway.Count + 1];
                    points[0] = _helper.transform.position + OffsetPositions;
                    for (int i = 0; i < _helper.pathway.Count; i++)
                    {
                        points[i + 1] = _helper.pathway[i].transform.position + OffsetPositions;
                    }
                }
                SetLineRendererPositions(points);
            }
            else
            {
                // An empty pathway sets the position count to zero, which clears the line.
                SetLineRendererPositions(new Vector3[0]);
            }
        }

        public void SetLineRendererPositions(Vector3[] points)
        {
            // The count is set first so the renderer draws exactly the points in this array, with
            // no leftovers from an earlier, longer path.
            Line.positionCount = points.Length;
            Line.SetPositions(points);
        }
    }
}
