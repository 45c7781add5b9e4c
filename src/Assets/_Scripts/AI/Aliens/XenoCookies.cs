// The Xeno's lures and repellents in the level: a cookie (a GameObject tagged "XenoCookie") near the Xeno draws it until eaten; the nearest active XenoRepellent becomes the Xeno's repellent.
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// FindAndInitializeCookies and FindAndInitializeRepellents fill the lists; until they run,
    /// GetCookie finds nothing and Update clears the Xeno's repellent every frame.
    /// </summary>
    public class XenoCookies : ExtendedBehavior
    {
        public const string CookieTag = "XenoCookie";
        /// <summary>
        /// CookieRange and EatDistance are compared with Vector3.Distance in world units;
        /// CookieMemory is compared with Time.time in seconds.
        /// </summary>
        public float CookieRange = 15f;
        public float CookieMemory = 10f;
        public float EatDistance = 1.5f;

        private readonly List<GameObject> _cookies = new List<GameObject>();
        private readonly List<XenoRepellent> _repellents = new List<XenoRepellent>();
        private GameObject _recentCookie;
        private float _recentCookieTime;

        // The cookie the Xeno noticed lately, while it remembers it and it has not been eaten.
        public GameObject RecentCookie
        {
            get
            {
                // Cleared lazily on read: a cookie that was deactivated, or noticed more than
                // CookieMemory seconds ago, is forgotten. Example: noticed at time 20 with a
                // memory of 10, it is still returned at 30 and dropped after that.
                if (_recentCookie != null && (!_recentCookie.activeInHierarchy || Time.time - _recentCookieTime > CookieMemory))
                {
                    _recentCookie = null;
                }
                return _recentCookie;
            }
        }

        public void FindAndInitializeCookies()
        {
            _cookies.Clear();
            _recentCookie = null;
            // Scans the Transforms FindObjectsOfType returns, which leaves out inactive objects,
            // so a cookie already switched off is not collected. Each call replaces the previous
            // list and forgets the recent cookie.
            Transform[] all = FindObjectsOfType<Transform>();
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].gameObject.tag == CookieTag)
                {
                    _cookies.Add(all[i].gameObject);
                }
            }
            Debug.Log(LogText.AI("XenoCookies found " + _cookies.Count + " cookies"));
        }

        public void FindAndInitializeRepellents()
        {
            _repellents.Clear();
            // Each repellent found is initialized once through InitializeIfNotInitialized.
            _repellents.AddRange(FindObjectsOfType<XenoRepellent>());
            for (int i = 0; i < _repellents.Count; i++)
            {
                InitializeIfNotInitialized(_repellents[i]);
            }
            Debug.Log(LogText.AI("XenoCookies found " + _repellents.Count + " repellents"));
        }

        // The nearest uneaten cookie within range of the position; the Xeno then remembers it.
        public GameObject GetCookie(Vector3 position)
        {
            GameObject nearest = null;
            // Starting at CookieRange means only cookies strictly closer than the range qualify.
            // With a range of 15, a cookie exactly 15 units away is ignored.
            float nearestDistance = CookieRange;
            for (int i = 0; i < _cookies.Count; i++)
            {
                if (_cookies[i] == null || !_cookies[i].activeInHierarchy)
                {
                    continue;
                }
                float distance = Vector3.Distance(_cookies[i].transform.position, position);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = _cookies[i];
                }
            }
            // A hit becomes the remembered cookie and restarts the memory timer; a miss leaves the
            // earlier memory untouched.
            if (nearest != null)
            {
                _recentCookie = nearest;
                _recentCookieTime = Time.time;
            }
            return nearest;
        }

        /// <summary>
        /// Reactivates every collected cookie, eaten ones included, forgets the recent cookie and
        /// clears the Xeno's repellent. Update picks a repellent again on the next frame.
        /// </summary>
        public void Resetcookies()
        {
            for (int i = 0; i < _cookies.Count; i++)
            {
                if (_cookies[i] != null)
                {
                    _cookies[i].SetActive(true);
                }
            }
            _recentCookie = null;
            if (Alien.current != null)
            {
                Alien.current.myRepellent = null;
            }
        }

        private void Update()
        {
            Alien alien = Alien.current;
            if (alien == null)
            {
                return;
            }
            GameObject cookie = RecentCookie;
            // Eating only deactivates the cookie, which also drops it from GetCookie's candidates
            // until Resetcookies runs.
            if (cookie != null && Vector3.Distance(cookie.transform.position, alien.transform.position) < EatDistance)
            {
                Debug.Log(LogText.AI("Xeno ate cookie " + cookie.name));
                cookie.SetActive(false);
                _recentCookie = null;
            }

            XenoRepellent nearest = null;
            // Repellents that do not reach the Xeno are skipped, and of the rest the nearest wins.
            // With none in reach, nearest stays null and the Xeno's repellent is cleared for that
            // frame.
            float nearestDistance = float.PositiveInfinity;
            for (int i = 0; i < _repellents.Count; i++)
            {
                if (_repellents[i] == null || !_repellents[i].Repels(alien.transform.position))
                {
                    continue;
                }
                float distance = Vector3.Distance(_repellents[i].transform.position, alien.transform.position);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = _repellents[i];
                }
            }
            alien.myRepellent = nearest;
        }
    }
}
