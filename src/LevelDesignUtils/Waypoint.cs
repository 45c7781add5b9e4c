/*
 * Level-design waypoints keep a static list of every enabled instance, kept up to date in the
 * editor too because of ExecuteInEditMode. Gizmos show each waypoint and its facing, and when it
 * is selected they also show its nearest NavMesh position and an optional sampling test.
 * Validation reports waypoints that are off the NavMesh as ValidatorIssues, offering undoable ways
 * to clamp the waypoint or to drop the requirement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TalvaTix {
	[ExecuteInEditMode]
	public class Waypoint : MonoBehaviour, IValidatable {
		public static List<Waypoint> waypoints = new List<Waypoint>();

        public Color color = Color.white;
		public bool requireBeOnNavMesh = true;
		public float debugClampSampleDist = -1;
		public bool drawOnSelectedGizmos = true;

		void OnDrawGizmos () {
			Gizmos.color = color;
			Gizmos.DrawSphere(transform.position, 0.1f);
			Gizmos.DrawWireSphere(transform.position, 0.35f);
		
			var groundElevationFix = Vector3.up * 0.1f;
			Gizmos.DrawLine(transform.position + groundElevationFix, transform.position + transform.forward * 1 + groundElevationFix);
		}
		void OnDrawGizmosSelected() {
			if(requireBeOnNavMesh) {
				var cl = DrarenixMendelUtils.ClampPosToNavMesh(transform.position);
				Gizmos.color = Color.magenta;
				Gizmos.DrawWireSphere(cl, 0.3f);
				DrarenixMendelUtils.DrawOddLine(transform.position, cl);
			}
			// The default of -1 turns this test off, and any value of 0 or more turns it on. The
			// cube is green if NavMesh.SamplePosition finds a point within that distance for agent
			// type 0, and red otherwise.
			if(debugClampSampleDist > -0.1) {
				UnityEngine.AI.NavMeshHit hit;
				var filter = new UnityEngine.AI.NavMeshQueryFilter();
				filter.agentTypeID = 0;
				filter.areaMask = UnityEngine.AI.NavMesh.AllAreas;
				bool foundHit = UnityEngine.AI.NavMesh.SamplePosition(transform.position, out hit, debugClampSampleDist, filter);
				var cubeColor = Color.white;
				if(foundHit) {
					Debug.DrawLine(transform.position, hit.position);
					cubeColor = Color.green;
				} else {
					cubeColor = Color.red;
				}
				Gizmos.color = cubeColor;
				Gizmos.DrawCube(transform.position, Vector2.one * 0.3f);
			}
		}
		[LannovanRandomUtils.InspectorButton]
		[ContextMenu("ClampToNavMesh")]
		public void ClampToNavMesh() {
			transform.position = DrarenixMendelUtils.ClampPosToNavMesh(transform.position);
		}
		
		void OnEnable() {
			AddIfMissingAndNullCheck();
		}
		void AddIfMissingAndNullCheck() {
			if(!waypoints.Contains(this)) waypoints.Add(this);
			// Also drops entries whose objects have been destroyed without OnDisable running,
			// which Unity compares equal to null.
			waypoints.RemoveAll(x => x == null);
		}
		void OnDisable() {
			waypoints.Remove(this);
		}
		
		/// <summary>
		/// Always returns true, because problems are reported through ValidatorIssue instead of the
		/// return value.
		/// </summary>
		public bool TestAssertVariableDataIsValid() {
			AssertVariableDataIsValid();
			return true;
		}
		
		public void AssertVariableDataIsValid() {
			// Inactive or disabled waypoints are exempt from the NavMesh check.
			if(!enabled || !gameObject.activeInHierarchy) return;
			if(requireBeOnNavMesh) {
				Vector3 cl;
				try {
					cl = DrarenixMendelUtils.ClampPosToNavMesh(transform.position);
				} catch (Exception e) {
					// A failed clamp is reported as a registered issue and ends the check, because
					// there is no position to measure against.
					ValidatorIssue.CreateAndRegisterValidatorIssue("WAYPOINT PROBABLY WAY OFF NAVMESH. disable require need to be on navmesh or fix. " + e, this);
					return;
				}
				var dist = transform.position - cl;
				// A waypoint more than 0.1 units from its clamped position counts as off the
				// NavMesh.
				if(dist.magnitude > 0.1f) {
					var validatorIssue = new ValidatorIssue("Waypoint is off navmesh! " + JsonUtility.ToJson(dist), this);
					// Both solutions are wrapped in FunctionalUndoRecord, so applying one from the
					// validator can be undone.
					validatorIssue.solutions.Add(new KeyValuePair<string, Action>("clamp to navmesh",DrarenixMendelUtils.FunctionalUndoRecord(this, ()=>{ ClampToNavMesh(); })));
					validatorIssue.solutions.Add(new KeyValuePair<string, Action>("doesnt need to be on navmesh",DrarenixMendelUtils.FunctionalUndoRecord(this, ()=>{ requireBeOnNavMesh = false; })));
					ValidatorIssue.onValidatorIssue.Invoke(validatorIssue);
				}
			}
		}
	}
}
