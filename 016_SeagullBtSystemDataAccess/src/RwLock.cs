/*
 * Gives derived classes a reader-writer lock for string values. SetValueWithLock assigns through a
 * ref under the write lock, and GetValueWithLock returns its argument while holding the read lock.
 */
using System.Threading;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Base for objects whose string values are read and written by several threads.
    /// </summary>
    public abstract class RwLock
    {
        private readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim();

        protected string GetValueWithLock(string value)
        {
            m_lock.EnterReadLock();
            try
            {
                return value;
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        protected void SetValueWithLock(ref string target, string value)
        {
            // The write lock is exclusive, so no read-locked section can run during the
            // assignment, and finally releases the lock even if something throws.
            m_lock.EnterWriteLock();
            try
            {
                target = value;
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }
    }
}
