using UnityEngine;

namespace TalvaTix.Utilities
{
  public class TickTimer
  {
    public float Duration { get; private set; }
    public float Remaining { get; private set; }

    public bool Running { get; private set; }
    public bool Paused { get; private set; }

    public float Elapsed => Duration - Remaining;

    public float Normalized
    {
      get
      {
        // Duration is 0 after Reset, so this avoids dividing by zero.
        if (Duration == 0f) return 0f;
        return Mathf.Clamp(1f - (Remaining / Duration), 0f, 1f);
      }
    }

    /// <summary>
    /// Adds one to the floored value, so 2.3 seconds left reads 3, exactly 2.0 reads 3, and 0 reads
    /// 1.
    /// </summary>
    public int RemainingSeconds => Mathf.FloorToInt(Remaining)+1;

    public void SetRemaining(float value)
    {
      // Raises Duration when needed so Elapsed never goes negative and Normalized stays in range.
      if (Duration < value)
      {
        Duration = value;
      }

      Remaining = value;
    }

    public void Start(float duration)
    {
      Duration = duration;
      Remaining = duration;
      Running = true;
    }

    public void Pause()
    {
      Paused = true;
    }

    public void Resume()
    {
      Paused = false;
    }

    public void Reset()
    {
      Remaining = 0f;
      Duration = 0f;
      Running = false;
    }

    // This method should only be used for multi-phase processes where a bunker needs to wait and do the same action multiple times
    // The code should generally not use this method.
    public void Restart()
    {
      Remaining = Duration;
    }

    // Ticks down the timer, returns true if timer reaches 0f;
    public bool Tick(float dt)
    {
      if (!Running || Paused) { return false; }

      Remaining -= dt;
      // Remaining is clamped at 0, so Tick returns true on every call after reaching zero until
      // Reset or Restart.
      if (Remaining < 0f) Remaining = 0f;

      if (Remaining == 0f) {
        return true;
      }

      return false;
    }
  }
}
