// Stand-in for UnityEngine.AI (Unity engine): a flat NavMesh (a floor plus area regions such as air ducts) carved by box obstacles (walls, shut doors), paths around them on a grid, and agents that walk them.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public struct NavMeshQueryFilter
    {
        public int agentTypeID { get; set; }
        public int areaMask { get; set; }
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
        public int[] areas;
    }

    public struct OffMeshLinkData
    {
        public bool valid { get; set; }
        public bool activated { get; set; }
        public Vector3 startPos { get; set; }
        public Vector3 endPos { get; set; }
        public OffMeshLink offMeshLink { get; set; }
    }

    public class OffMeshLink : Behaviour
    {
        public Transform startTransform { get; set; }
        public Transform endTransform { get; set; }
        public bool activated { get; set; } = true;
        public bool biDirectional { get; set; } = true;
        public int area { get; set; }
    }

    // A box cut out of the NavMesh while active (a wall, a shut door).
    public class NavMeshObstacle : Behaviour
    {
        internal static readonly List<NavMeshObstacle> Active = new List<NavMeshObstacle>();

        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal Bounds WorldBounds { get { return new Bounds(transform.position + center, size); } }

        internal static int Version;

        private void OnEnable()
        {
            Active.Add(this);
            Version++;
        }

        private void OnDisable()
        {
            Active.Remove(this);
            Version++;
        }
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] points = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])points.Clone(); } }
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;

        public int GetCornersNonAlloc(Vector3[] results)
        {
            int n = Math.Min(results.Length, points.Length);
            Array.Copy(points, results, n);
            return n;
        }

        public void ClearCorners()
        {
            points = new Vector3[0];
            status = NavMeshPathStatus.PathInvalid;
        }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The walkable floor (x, z at FloorHeight) and regions of other areas; host/ may change them.
        public static Rect Floor = new Rect(-50f, -50f, 100f, 100f);
        public static float FloorHeight = 0f;
        public static readonly List<(Bounds region, int area)> Regions = new List<(Bounds region, int area)>();
        public static readonly string[] AreaNames = { "Walkable", "Not Walkable", "Jump", "", "", "airduct" };

        public static int GetAreaFromName(string areaName)
        {
            return Array.IndexOf(AreaNames, areaName);
        }

        internal static int AreaAt(Vector3 p)
        {
            int area = 0;
            foreach ((Bounds region, int a) in Regions)
            {
                if (region.Contains(p))
                {
                    area = a;
                }
            }
            return area;
        }

        static NavMeshHit At(Vector3 p, float distance)
        {
            return new NavMeshHit { position = p, normal = Vector3.up, distance = distance, mask = 1 << AreaAt(p), hit = true };
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = At(sourcePosition, 0f);
            return true;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, NavMeshQueryFilter filter)
        {
            return SamplePosition(sourcePosition, out hit, maxDistance, filter.areaMask);
        }

        // Stops at the first carving obstacle on the straight line.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            float t = Blocked(sourcePosition, targetPosition, 0f);
            Vector3 p = Vector3.Lerp(sourcePosition, targetPosition, Math.Min(t, 1f));
            hit = new NavMeshHit { position = p, distance = Vector3.Distance(sourcePosition, p), mask = 1 << AreaAt(p), hit = t <= 1f };
            return t <= 1f;
        }

        // Where (0..1) the segment first enters an active obstacle grown by margin; above 1 when it enters none.
        static float Blocked(Vector3 a, Vector3 b, float margin)
        {
            float first = 2f;
            foreach (NavMeshObstacle o in NavMeshObstacle.Active)
            {
                if (o == null)
                {
                    continue;
                }
                Bounds box = o.WorldBounds;
                Vector3 min = box.min - new Vector3(margin, 0f, margin);
                Vector3 max = box.max + new Vector3(margin, 0f, margin);
                float t0 = 0f;
                float t1 = 1f;
                for (int i = 0; i < 3 && t0 <= t1; i++)
                {
                    float d = b[i] - a[i];
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (a[i] < min[i] || a[i] > max[i])
                        {
                            t1 = -1f;
                        }
                        continue;
                    }
                    float u = (min[i] - a[i]) / d;
                    float v = (max[i] - a[i]) / d;
                    t0 = Math.Max(t0, Math.Min(u, v));
                    t1 = Math.Min(t1, Math.Max(u, v));
                }
                if (t0 <= t1 && t0 < first)
                {
                    first = t0;
                }
            }
            return first;
        }

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, NavMeshQueryFilter filter)
        {
            return Raycast(sourcePosition, targetPosition, out hit, filter.areaMask);
        }

        const float Cell = 0.5f;
        const float AgentRadius = 0.3f;

        // A straight line when nothing is in the way, else a grid search around the obstacles, pulled straight; partial when the
        // target can't be reached (it ends at the nearest reachable point).
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.status = NavMeshPathStatus.PathComplete;
            if (Blocked(sourcePosition, targetPosition, 0f) > 1f)
            {
                path.points = new[] { sourcePosition, targetPosition };
                return true;
            }
            int w = (int)(Floor.width / Cell);
            int h = (int)(Floor.height / Cell);
            Func<int, Vector3> at = c => new Vector3(Floor.xMin + (c % w + 0.5f) * Cell, FloorHeight, Floor.yMin + (c / w + 0.5f) * Cell);
            Func<Vector3, int> cell = p => Mathf.Clamp((int)((p.z - Floor.yMin) / Cell), 0, h - 1) * w + Mathf.Clamp((int)((p.x - Floor.xMin) / Cell), 0, w - 1);
            int start = cell(sourcePosition);
            int goal = cell(targetPosition);
            bool[] blocked = Grid(w, h, at);
            // A target the start's part of the floor doesn't reach: the path goes to that part's cell nearest to it.
            if (region[start] >= 0 && region[goal] != region[start])
            {
                float nearest = float.MaxValue;
                for (int c = 0; c < w * h; c++)
                {
                    float d = region[c] == region[start] ? Vector3.Distance(at(c), targetPosition) : float.MaxValue;
                    if (d < nearest)
                    {
                        nearest = d;
                        goal = c;
                    }
                }
            }
            int[] from = new int[w * h];
            float[] cost = new float[w * h];
            Array.Fill(from, -2);
            from[start] = -1;
            PriorityQueue<int, float> open = new PriorityQueue<int, float>();
            open.Enqueue(start, 0f);
            int best = start;
            while (open.Count > 0)
            {
                int c = open.Dequeue();
                if (Vector3.Distance(at(c), targetPosition) < Vector3.Distance(at(best), targetPosition))
                {
                    best = c;
                }
                if (c == goal)
                {
                    best = c;
                    break;
                }
                foreach (int n in new[] { c % w > 0 ? c - 1 : -1, c % w < w - 1 ? c + 1 : -1, c - w, c + w })
                {
                    if (n < 0 || n >= w * h || from[n] != -2 || blocked[n])
                    {
                        continue;
                    }
                    from[n] = c;
                    cost[n] = cost[c] + Cell;
                    open.Enqueue(n, cost[n] + Vector3.Distance(at(n), targetPosition));
                }
            }
            List<Vector3> cells = new List<Vector3>();
            for (int c = best; c >= 0; c = from[c])
            {
                cells.Insert(0, at(c));
            }
            cells[0] = sourcePosition;
            if (best == goal && goal == cell(targetPosition))
            {
                cells[cells.Count - 1] = targetPosition;
            }
            else
            {
                path.status = NavMeshPathStatus.PathPartial;
            }
            List<Vector3> corners = new List<Vector3> { sourcePosition };
            for (int i = 0; i < cells.Count - 1;)
            {
                int j = cells.Count - 1;
                while (j > i + 1 && Blocked(cells[i], cells[j], 0f) <= 1f)
                {
                    j--;
                }
                corners.Add(cells[j]);
                i = j;
            }
            path.points = corners.ToArray();
            return true;
        }

        static bool[] blockedCells;
        static int[] region;
        static int gridVersion = -1;

        // The grid cells an agent can't stand in, and the connected parts of the rest, kept until an obstacle comes or goes.
        static bool[] Grid(int w, int h, Func<int, Vector3> at)
        {
            if (gridVersion == NavMeshObstacle.Version && blockedCells.Length == w * h)
            {
                return blockedCells;
            }
            gridVersion = NavMeshObstacle.Version;
            blockedCells = new bool[w * h];
            region = new int[w * h];
            for (int c = 0; c < w * h; c++)
            {
                blockedCells[c] = Blocked(at(c), at(c), AgentRadius) <= 1f;
                region[c] = blockedCells[c] ? -1 : -2;
            }
            Queue<int> open = new Queue<int>();
            for (int c = 0; c < w * h; c++)
            {
                if (region[c] != -2)
                {
                    continue;
                }
                region[c] = c;
                open.Enqueue(c);
                while (open.Count > 0)
                {
                    int k = open.Dequeue();
                    foreach (int n in new[] { k % w > 0 ? k - 1 : -1, k % w < w - 1 ? k + 1 : -1, k - w, k + w })
                    {
                        if (n >= 0 && n < w * h && region[n] == -2)
                        {
                            region[n] = c;
                            open.Enqueue(n);
                        }
                    }
                }
            }
            return blockedCells;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, NavMeshQueryFilter filter, NavMeshPath path)
        {
            return CalculatePath(sourcePosition, targetPosition, filter.areaMask, path);
        }

        // The floor as a grid of 5 m cells, and each region as a quad at its centre height.
        public static NavMeshTriangulation CalculateTriangulation()
        {
            List<Vector3> v = new List<Vector3>();
            List<int> idx = new List<int>();
            List<int> areas = new List<int>();
            void Quad(float x0, float z0, float x1, float z1, float y, int area)
            {
                int b = v.Count;
                v.Add(new Vector3(x0, y, z0));
                v.Add(new Vector3(x0, y, z1));
                v.Add(new Vector3(x1, y, z1));
                v.Add(new Vector3(x1, y, z0));
                idx.AddRange(new[] { b, b + 1, b + 2, b, b + 2, b + 3 });
                areas.Add(area);
                areas.Add(area);
            }
            for (float x = Floor.xMin; x < Floor.xMax; x += 5f)
            {
                for (float z = Floor.yMin; z < Floor.yMax; z += 5f)
                {
                    Quad(x, z, Math.Min(x + 5f, Floor.xMax), Math.Min(z + 5f, Floor.yMax), FloorHeight, 0);
                }
            }
            foreach ((Bounds r, int a) in Regions)
            {
                Quad(r.min.x, r.min.z, r.max.x, r.max.z, r.center.y, a);
            }
            return new NavMeshTriangulation { vertices = v.ToArray(), indices = idx.ToArray(), areas = areas.ToArray() };
        }
    }

    public class NavMeshAgent : Behaviour
    {
        readonly NavMeshPath current = new NavMeshPath();
        int corner;
        Vector3 simPosition;
        Vector3 goal;
        bool updatePos = true;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public int areaMask { get; set; } = NavMesh.AllAreas;
        public int avoidancePriority { get; set; } = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get; private set; }

        public Vector3 destination
        {
            get { return goal; }
            set { SetDestination(value); }
        }

        public bool updatePosition
        {
            get { return updatePos; }
            set
            {
                if (value && !updatePos)
                {
                    transform.position = simPosition;
                }
                simPosition = transform.position;
                updatePos = value;
            }
        }

        public Vector3 nextPosition
        {
            get { return updatePos ? transform.position : simPosition; }
            set
            {
                simPosition = value;
                if (updatePos)
                {
                    transform.position = value;
                }
            }
        }

        public bool hasPath { get { return current.status != NavMeshPathStatus.PathInvalid; } }
        public bool pathPending { get { return false; } }
        public bool isPathStale { get { return false; } }
        public bool isOnNavMesh { get { return true; } }
        public bool isOnOffMeshLink { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return hasPath ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid; } }
        public OffMeshLinkData currentOffMeshLinkData { get { return new OffMeshLinkData(); } }
        public OffMeshLinkData nextOffMeshLinkData { get { return new OffMeshLinkData(); } }
        public Vector3 steeringTarget { get { return hasPath ? current.points[corner] : nextPosition; } }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                p.points = current.points;
                p.status = current.status;
                return p;
            }
            set { SetPath(value); }
        }

        public float remainingDistance
        {
            get
            {
                if (!hasPath)
                {
                    return 0f;
                }
                float d = Vector3.Distance(nextPosition, current.points[corner]);
                for (int i = corner + 1; i < current.points.Length; i++)
                {
                    d += Vector3.Distance(current.points[i - 1], current.points[i]);
                }
                return d;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            NavMeshPath p = new NavMeshPath();
            NavMesh.CalculatePath(nextPosition, target, areaMask, p);
            return SetPath(p);
        }

        public bool SetPath(NavMeshPath newPath)
        {
            if (newPath.status == NavMeshPathStatus.PathInvalid || newPath.points.Length == 0)
            {
                return false;
            }
            current.points = (Vector3[])newPath.points.Clone();
            current.status = newPath.status;
            corner = Math.Min(1, current.points.Length - 1);
            goal = current.points[current.points.Length - 1];
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            return NavMesh.CalculatePath(nextPosition, targetPosition, areaMask, path);
        }

        public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit)
        {
            Vector3 p = nextPosition;
            float left = maxDistance;
            for (int i = corner; hasPath && i < current.points.Length && left > 0f; i++)
            {
                float d = Vector3.Distance(p, current.points[i]);
                p = Vector3.MoveTowards(p, current.points[i], left);
                left -= d;
            }
            hit = new NavMeshHit { position = p, normal = Vector3.up, distance = maxDistance - Math.Max(left, 0f), mask = 1 << NavMesh.AreaAt(p), hit = left > 0f };
            return left > 0f;
        }

        public void ResetPath()
        {
            current.ClearCorners();
            velocity = Vector3.zero;
            desiredVelocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            ResetPath();
            transform.position = newPosition;
            simPosition = newPosition;
            return true;
        }

        public void Move(Vector3 offset)
        {
            if (updatePos)
            {
                transform.position += offset;
            }
            simPosition += offset;
        }

        private void Update()
        {
            if (!hasPath || isStopped)
            {
                velocity = Vector3.zero;
                desiredVelocity = Vector3.zero;
                return;
            }
            Vector3 from = nextPosition;
            Vector3 p = from;
            float step = speed * Time.deltaTime;
            while (step > 0f && corner < current.points.Length)
            {
                float d = Vector3.Distance(p, current.points[corner]);
                p = Vector3.MoveTowards(p, current.points[corner], step);
                step -= d;
                if (step >= 0f)
                {
                    corner++;
                }
            }
            Vector3 dir = (current.points[Math.Min(corner, current.points.Length - 1)] - from).normalized;
            desiredVelocity = dir * speed;
            velocity = Time.deltaTime > 0f ? (p - from) / Time.deltaTime : Vector3.zero;
            simPosition = p;
            if (updatePos)
            {
                transform.position = p;
            }
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            }
            if (corner >= current.points.Length || Vector3.Distance(p, goal) <= Math.Max(stoppingDistance, 1e-3f))
            {
                ResetPath();
            }
        }
    }
}
