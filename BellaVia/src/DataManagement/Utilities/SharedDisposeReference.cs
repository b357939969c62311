using System;
using Common.Logging;

namespace BellaVia.DataManagement.Utilities {
  /// <summary>
  /// Dispose the object only once if more objects use this reference
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class SharedDisposeReference<T> where T : IDisposable {
    /// <summary>
    /// Counts references to one IDisposable and disposes it when the last reference is released.
    /// The count is a plain int with no locking.
    /// </summary>
    private static readonly ILog m_Log = LogManager.GetLogger("BellaVia.DataManagement.Utilities.SharedDisposeReference");
    private readonly T m_T;
    private int m_Counter;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="t">the referenced object</param>
    public SharedDisposeReference(T t) {
      m_T = t;

      if (m_Log.IsInfoEnabled) {
        m_Log.Info(String.Format("SharedDispose create for object type {0}", m_T.GetType().Name));
      }

      // The creator holds the first reference, so the count starts at 1 and needs a matching
      // Release.
      AddRef();
    }

    ~SharedDisposeReference() {
      // References left at finalization mean AddRef and Release calls did not match. This is not
      // reported during process shutdown or AppDomain unload, because the finalizer then runs
      // anyway.
      if (m_Counter > 0 && !Environment.HasShutdownStarted && !AppDomain.CurrentDomain.IsFinalizingForUnload()) {
        m_Log.Error("AddRef/Release do not match for " + typeof(T).Name + " - " + m_Counter.ToString() + " references left");
      }
    }

    /// <summary>
    /// Add a reference for the object.
    /// </summary>
    /// <remarks>
    /// Counts the no of AddRef's and Release's
    /// </remarks>
    public void AddRef() {
      m_Counter++;
      if (m_Log.IsInfoEnabled) {
        m_Log.Info(String.Format("SharedDispose ref added for type {0}, new ref {1}", m_T.GetType().Name, m_Counter));
      }
    }

    /// <summary>
    /// Remove the reference to the object and dispose it, if the reference count reaches zero
    /// </summary>
    public void Release() {
      m_Counter--;
      if (m_Log.IsInfoEnabled) {
        m_Log.Info(String.Format("SharedDispose ref released for type {0}, new ref {1}", m_T.GetType().Name, m_Counter));
      }


      // Dispose runs only on the exact transition to zero. Further Release calls drive the count
      // negative without disposing again.
      if (m_Counter == 0) {
        m_T.Dispose();
      }
    }

    /// <summary>
    /// Get the reference. 
    /// </summary>
    /// <exception cref="System.InvalidOperationException">If no reference is left</exception>
    public T Get {
      get {
        // Access is refused once the count is zero, because the object has already been disposed.
        // A negative count does not trigger this check.
        if (m_Counter == 0) {
          throw new System.InvalidOperationException("Too many Release for " + typeof(T).Name + " - " + m_Counter + " references left");
        }
        return m_T;
      }
    }
  }
}
