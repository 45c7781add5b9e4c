// Stand-in for UnityEngine.AI (Unity engine): a flat NavMesh (a floor plus area regions such as air ducts, joined by off-mesh links) carved by box obstacles (walls, shut doors), paths on a grid kept to the areas in a mask, and agents that walk them and stop on links.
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

    // A box cut out of the NavMesh while active and carving (a wall, a shut door).
    public class NavMeshObstacle : Behaviour
    {
        internal static readonly List<NavMeshObstacle> Active = new List<NavMeshObstacle>();

        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public bool carving { get; set; }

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
        // The link each corner leads over to the next, if any.
        internal OffMeshLink[] links = new OffMeshLink[0];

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
            links = new OffMeshLink[0];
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
            int layer = LayerAt(p);
            return layer > 0 ? Regions[layer - 1].area : 0;
        }

        // 0 on the floor, else 1 + the index of the (last) region holding p.
        static int LayerAt(Vector3 p)
        {
            int layer = 0;
            for (int i = 0; i < Regions.Count; i++)
            {
                if (Regions[i].region.Contains(p))
                {
                    layer = i + 1;
                }
            }
            return layer;
        }

        static NavMeshHit At(Vector3 p, float distance)
        {
            return new NavMeshHit { position = p, normal = Vector3.up, distance = distance, mask = 1 << AreaAt(p), hit = true };
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored and the point itself always comes back as a
            // hit, where Unity returns false when no NavMesh of an allowed area lies within
            // maxDistance.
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
            // Only carving obstacles stop the ray here; areaMask, the floor's edge and region
            // borders play no part and normal stays zero, whereas Unity's NavMesh.Raycast stops at
            // any NavMesh boundary.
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
                if (o == null || !o.carving)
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
        /// <summary>
        /// One fixed clearance for every query; unlike Unity, which bakes per agent type, neither
        /// an agent's radius nor the filter's agentTypeID has any effect on paths.
        /// </summary>
        const float AgentRadius = 0.3f;

        // A straight line when nothing is in the way, else a grid search on the floor around the obstacles and on each region of an
        // area in the mask (at the region's height, above the obstacles), crossing between them only over the links of an area in the
        // mask, pulled straight; partial when the target can't be reached (it ends at the nearest reachable point).
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.status = NavMeshPathStatus.PathComplete;
            int layer = LayerAt(sourcePosition);
            if (layer == LayerAt(targetPosition) && (layer == 0 ? Blocked(sourcePosition, targetPosition, 0f) > 1f : (areaMask & 1 << Regions[layer - 1].area) != 0))
            {
                path.points = new[] { sourcePosition, targetPosition };
                path.links = new OffMeshLink[2];
                return true;
            }
            int w = (int)(Floor.width / Cell);
            int h = (int)(Floor.height / Cell);
            int n = w * h;
            int count = n * (Regions.Count + 1);
            Func<int, Vector3> at = c => new Vector3(Floor.xMin + (c % n % w + 0.5f) * Cell, c < n ? FloorHeight : Regions[c / n - 1].region.center.y, Floor.yMin + (c % n / w + 0.5f) * Cell);
            Func<Vector3, int> cell = p => LayerAt(p) * n + Mathf.Clamp((int)((p.z - Floor.yMin) / Cell), 0, h - 1) * w + Mathf.Clamp((int)((p.x - Floor.xMin) / Cell), 0, w - 1);
            bool[] blocked = Grid(w, h, at);
            Func<int, bool> open = c => c < n ? !blocked[c] : Regions[c / n - 1].region.Contains(at(c)) && (areaMask & 1 << Regions[c / n - 1].area) != 0;
            List<(int a, int b, OffMeshLink link)> links = new List<(int a, int b, OffMeshLink link)>();
            // Every link of an allowed area is used in both directions, whatever its activated or
            // biDirectional flag, whereas Unity skips deactivated links and crosses one-way links
            // only from start to end.
            foreach (OffMeshLink link in Object.FindObjectsOfType<OffMeshLink>())
            {
                if ((areaMask & 1 << link.area) != 0)
                {
                    links.Add((cell(link.startTransform.position), cell(link.endTransform.position), link));
                }
            }
            IEnumerable<(int, OffMeshLink)> Next(int c)
            {
                int k = c % n;
                foreach (int m in new[] { k % w > 0 ? c - 1 : -1, k % w < w - 1 ? c + 1 : -1, k >= w ? c - w : -1, k < n - w ? c + w : -1 })
                {
                    if (m >= 0 && open(m))
                    {
                        yield return (m, null);
                    }
                }
                foreach ((int a, int b, OffMeshLink link) in links)
                {
                    if (a == c || b == c)
                    {
                        int m = a == c ? b : a;
                        if (open(m))
                        {
                            yield return (m, link);
                        }
                    }
                }
            }
            int start = cell(sourcePosition);
            int goal = cell(targetPosition);
            // A target the start's part of the NavMesh doesn't reach: the path goes to that part's cell nearest to it on its layer.
            if (!parts.TryGetValue(areaMask, out int[] part) || part.Length != count)
            {
                part = Parts(count, open, Next);
                parts[areaMask] = part;
            }
            if (part[start] >= 0 && part[goal] != part[start])
            {
                float nearest = float.MaxValue;
                for (int c = 0; c < count; c++)
                {
                    float d = part[c] == part[start] && c / n == goal / n ? Vector3.Distance(at(c), targetPosition) : float.MaxValue;
                    if (d < nearest)
                    {
                        nearest = d;
                        goal = c;
                    }
                }
            }
            int[] from = new int[count];
            float[] cost = new float[count];
            OffMeshLink[] via = new OffMeshLink[count];
            Array.Fill(from, -2);
            from[start] = -1;
            PriorityQueue<int, float> queue = new PriorityQueue<int, float>();
            queue.Enqueue(start, 0f);
            int best = start;
            while (queue.Count > 0)
            {
                int c = queue.Dequeue();
                if (Vector3.Distance(at(c), targetPosition) < Vector3.Distance(at(best), targetPosition))
                {
                    best = c;
                }
                if (c == goal)
                {
                    best = c;
                    break;
                }
                foreach ((int m, OffMeshLink link) in Next(c))
                {
                    if (from[m] != -2)
                    {
                        continue;
                    }
                    from[m] = c;
                    via[m] = link;
                    cost[m] = cost[c] + Vector3.Distance(at(c), at(m));
                    queue.Enqueue(m, cost[m] + Vector3.Distance(at(m), targetPosition));
                }
            }
            List<int> route = new List<int>();
            for (int c = best; c >= 0; c = from[c])
            {
                route.Insert(0, c);
            }
            // The cells between links, each run pulled straight on its layer; a link's ends are corners, the first one marked with it.
            List<Vector3> corners = new List<Vector3>();
            List<OffMeshLink> crossed = new List<OffMeshLink>();
            void Pull(List<Vector3> run, OffMeshLink link)
            {
                corners.Add(run[0]);
                crossed.Add(null);
                for (int i = 0; i < run.Count - 1;)
                {
                    int j = run.Count - 1;
                    while (j > i + 1 && LayerAt(run[i]) == 0 && Blocked(run[i], run[j], 0f) <= 1f)
                    {
                        j--;
                    }
                    corners.Add(run[j]);
                    crossed.Add(null);
                    i = j;
                }
                crossed[crossed.Count - 1] = link;
            }
            List<Vector3> cells = new List<Vector3> { sourcePosition };
            for (int i = 1; i < route.Count; i++)
            {
                OffMeshLink link = via[route[i]];
                if (link == null)
                {
                    cells.Add(at(route[i]));
                    continue;
                }
                bool forward = cell(link.startTransform.position) == route[i - 1];
                cells.Add(forward ? link.startTransform.position : link.endTransform.position);
                Pull(cells, link);
                cells = new List<Vector3> { forward ? link.endTransform.position : link.startTransform.position };
            }
            if (best == goal && goal == cell(targetPosition))
            {
                if (cells.Count > 1)
                {
                    cells.RemoveAt(cells.Count - 1);
                }
                cells.Add(new Vector3(targetPosition.x, at(goal).y, targetPosition.z));
            }
            else
            {
                path.status = NavMeshPathStatus.PathPartial;
            }
            Pull(cells, null);
            path.points = corners.ToArray();
            path.links = crossed.ToArray();
            return true;
        }

        static bool[] blockedCells;
        static readonly Dictionary<int, int[]> parts = new Dictionary<int, int[]>();
        static int gridVersion = -1;

        // The floor's grid cells an agent can't stand in, kept (with the parts of each mask) until an obstacle comes or goes.
        static bool[] Grid(int w, int h, Func<int, Vector3> at)
        {
            if (gridVersion == NavMeshObstacle.Version && blockedCells.Length == w * h)
            {
                return blockedCells;
            }
            gridVersion = NavMeshObstacle.Version;
            parts.Clear();
            blockedCells = new bool[w * h];
            for (int c = 0; c < w * h; c++)
            {
                blockedCells[c] = Blocked(at(c), at(c), AgentRadius) <= 1f;
            }
            return blockedCells;
        }

        // The connected parts of the open cells (-1 for the others).
        static int[] Parts(int count, Func<int, bool> open, Func<int, IEnumerable<(int, OffMeshLink)>> next)
        {
            int[] part = new int[count];
            for (int c = 0; c < count; c++)
            {
                part[c] = open(c) ? -2 : -1;
            }
            Queue<int> queue = new Queue<int>();
            for (int c = 0; c < count; c++)
            {
                if (part[c] != -2)
                {
                    continue;
                }
                part[c] = c;
                queue.Enqueue(c);
                while (queue.Count > 0)
                {
                    foreach ((int m, OffMeshLink link) in next(queue.Dequeue()))
                    {
                        if (part[m] == -2)
                        {
                            part[m] = c;
                            queue.Enqueue(m);
                        }
                    }
                }
            }
            return part;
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
        OffMeshLinkData onLink;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        /// <summary>
        /// acceleration, autoBraking, autoTraverseOffMeshLink, radius, height, baseOffset,
        /// avoidancePriority and obstacleAvoidanceType are stored, but nothing here reads them;
        /// unlike in Unity, the agent moves at full speed from the first frame and never steers
        /// around other agents.
        /// </summary>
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
        /// <summary>
        /// Update overwrites it each frame, so setting it does not move the agent as it does in
        /// Unity.
        /// </summary>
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
        /// <summary>
        /// Fixed because SetDestination computes the path at once, so a path is never pending as in
        /// Unity, where the request can finish in a later frame.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool isPathStale { get { return false; } }
        /// <summary>
        /// Always true here, even off the floor, where Unity gives false for an agent not placed on
        /// a NavMesh.
        /// </summary>
        public bool isOnNavMesh { get { return true; } }
        public bool isOnOffMeshLink { get { return onLink.valid; } }
        /// <summary>
        /// Gives PathComplete even when the stored path is partial, unlike Unity, which reports
        /// PathPartial for a path that ends short of its target.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return hasPath ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid; } }
        public OffMeshLinkData currentOffMeshLinkData { get { return onLink; } }
        /// <summary>
        /// Always an invalid record, where Unity describes the next link on the path.
        /// </summary>
        public OffMeshLinkData nextOffMeshLinkData { get { return new OffMeshLinkData(); } }
        public Vector3 steeringTarget { get { return hasPath ? current.points[corner] : nextPosition; } }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                p.points = current.points;
                p.links = current.links;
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
            current.links = newPath.links;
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

        /// <summary>
        /// Always succeeds, where Unity returns false when the new position is not on a NavMesh.
        /// </summary>
        public bool Warp(Vector3 newPosition)
        {
            ResetPath();
            onLink = new OffMeshLinkData();
            transform.position = newPosition;
            simPosition = newPosition;
            return true;
        }

        /// <summary>
        /// The offset is applied as given, through obstacles and off the floor, where Unity keeps
        /// the agent on the NavMesh.
        /// </summary>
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
            // On a link it waits to be warped off.
            if (!hasPath || isStopped || onLink.valid)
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
                // The agent stops at a link's first corner whatever autoTraverseOffMeshLink says,
                // whereas Unity crosses the link by itself when that flag is set.
                if (step >= 0f && current.links[corner] != null)
                {
                    onLink = new OffMeshLinkData { valid = true, activated = true, startPos = p, endPos = current.points[corner + 1], offMeshLink = current.links[corner] };
                    break;
                }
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
            if (onLink.valid && (areaMask & 1 << onLink.offMeshLink.area) == 0)
            {
                // A link of an area its mask no longer allows: it stops there, without a path.
                onLink = new OffMeshLinkData();
                ResetPath();
            }
            if (corner >= current.points.Length || Vector3.Distance(p, goal) <= Math.Max(stoppingDistance, 1e-3f))
            {
                ResetPath();
            }
        }
    }
}
