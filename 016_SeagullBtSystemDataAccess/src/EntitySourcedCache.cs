/*
 * Keeps an in-memory list of items copied from database entities, guarded by a ReaderWriterLock,
 * and fills the list on demand. Find with an entity first searches the list. On a miss it loads
 * the whole table or, for a Key match flag, a single row, depending on LoadMethod. If nothing is
 * found even then, it saves a row through SaveEntityUnique and caches a copy of it. Subclasses
 * turn entities into items by overriding CopyItem, whose base version returns null. A nonzero
 * Capacity makes the list a ring that overwrites its oldest slots once full.
 */
using System.Collections.Generic;
using System.Threading;

namespace Seagull.BtSystem.DataAccess
{
    public class EntitySourcedCache<TItem> where TItem : class
    {
        /// <summary>
        /// A capacity of 0 lets the list grow without limit.
        /// </summary>
        private const int cnUnlimited = 0;
        private List<TItem> m_cache = new List<TItem>();
        private ReaderWriterLock m_cacheLock = new ReaderWriterLock();
        protected int m_capacity;
        protected ECacheLoadMethod m_loadMethod;
        /// <summary>
        /// Index of the next slot to overwrite once a capped list is full, or -1 while it is still
        /// filling. With capacity 3, the third add sets it to 0, the fourth replaces slot 0 and
        /// moves it to 1, and the sixth wraps it back to 0.
        /// </summary>
        private int m_overwrite=-1;

        public int Capacity
        {
            get { return m_capacity; }
            set { m_capacity = value; }
        }

        public ECacheLoadMethod LoadMethod
        {
            get { return m_loadMethod; }
            set { m_loadMethod = value; }
        }

        public bool IsEmpty
        {
            get { return m_cache.Count == 0; }
        }

        public EntitySourcedCache()
        {
        }

        public EntitySourcedCache(int capacity)
        {
            m_capacity = capacity;
        }

        public EntitySourcedCache(ECacheLoadMethod method)
        {
            m_loadMethod = method;
        }

        public EntitySourcedCache(int capacity, ECacheLoadMethod method)
        {
            m_capacity = capacity;
            m_loadMethod = method;
        }

        /// <summary>
        /// Override this to build the cached item from an entity; the result goes to AddToCache or
        /// AddToCacheWithLock.
        /// </summary>
        protected virtual TItem CopyItem(IDataEntity iEntity)
        {
            return null;
        }


        protected virtual TItem CopyItemID(int id)
        {
            return null;
        }

        public void Clear()
        {
            try
            {
                // A timeout of -1 waits as long as needed for the lock.
                m_cacheLock.AcquireWriterLock(-1);
                m_cache.Clear();
                // Resetting to -1 makes a capped list fill by appending again.
                m_overwrite = -1;
            }
            catch
            {
            }
            finally
            {
                m_cacheLock.ReleaseWriterLock();
            }
        }

        public TItem Find(System.Predicate<TItem> match)
        {
            TItem item = null;
            // A reader lock lets concurrent lookups run together; the method returns null when no
            // item matches.
            m_cacheLock.AcquireReaderLock(-1);
            try
            {
                item = m_cache.Find(match);
            }
            finally
            {
                m_cacheLock.ReleaseReaderLock();
            }
            return item;
        }

        public TItem Find<TEntity>(System.Predicate<TItem> match, TEntity entity, ETableLockType lockType)
            where TEntity : BaseDataEntity, new()
        {
            // Uses KeyOrPK as the match flag, both for the single-row decision and for the row
            // created on a miss.
            return this.Find(match, entity, (int)DbFieldFlags.KeyOrPK, false, lockType);
        }

        public TItem Find<TEntity>(System.Predicate<TItem> match, TEntity entity, int keyFlag,
            bool bLoadKeyOnly, ETableLockType lockType)
            where TEntity : BaseDataEntity, new() 
        {
            TItem retValue = this.Find(match);
            if (retValue != null)
            {
                return retValue;
            }
            
            //item is not in our cache
            if (m_loadMethod == ECacheLoadMethod.LoadAll)
            {
                if (Load(entity, lockType) > 0)
                {
                    retValue = this.Find(match);
                }
            }
            else if (keyFlag == (int)DbFieldFlags.Key)    //currently, only condition is implemented: load one item according to given key
            {
                retValue = this.LoadSingle(match, entity, keyFlag, lockType);
            }

            if (retValue != null)
            {
                return retValue;
            }

            //we still can not find the item, create an item and add it to the cache
            entity.ToggleAllSelectedExcept((int)DbFieldFlags.Key, true);
            bool bNotFound;  //dummy just for function call
            // InsertIfNotFound either inserts the entity or matches an existing row, and in both
            // cases writes the ID into the entity's key before it is copied; whether the row
            // existed is ignored.
            entity.SaveEntityUnique(keyFlag, out bNotFound);  //create it
            retValue = this.CopyItem(entity);  //add it to our local cache
            // The copy is added only if no other thread cached a matching item in the meantime,
            // but this call returns its own copy either way.
            AddToCacheWithLock(retValue, match);
            return retValue;
        }

        public int Load<TEntity>(TEntity entity, ETableLockType lockType) where TEntity : BaseDataEntity, new()
        {
            // A LoadLazy cache never bulk-loads; -1 also signals a null entity or an empty result,
            // so callers test for a value above 0.
            if ((entity == null) || (m_loadMethod == ECacheLoadMethod.LoadLazy))
            {
                return -1;
            }

            List<TEntity> list = entity.LoadCollection<TEntity>(true, true, lockType);
            if (list == null || list.Count == 0)
            {
                return -1;
            }
            
            int retValue = 0;

            try
            {
                m_cacheLock.AcquireWriterLock(-1);
                TItem item;
                // The whole list is added under one writer lock; entities that CopyItem turns into
                // null are skipped and not counted.
                foreach (TEntity tEntity in list)
                {
                    item = this.CopyItem(tEntity);  //add it to our local cache
                    if (this.AddToCache(item))
                    {
                        retValue++;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                m_cacheLock.ReleaseWriterLock();
            }

            return retValue;
        }

        protected TItem LoadSingle<TEntity>(System.Predicate<TItem> match, TEntity entity, int keyFlag,
            ETableLockType lockType)
            where TEntity : BaseDataEntity, new()
        {
            TItem retValue = null;
            if (entity == null)
            {
                return retValue;
            }

            // Only a result above zero counts as found; the entity's values at that point are what
            // gets copied.
            if (entity.Find(true, false, lockType) > 0)
            {
                retValue = this.CopyItem(entity);  //add it to our local cache  
                AddToCacheWithLock(retValue, match);
            }

            return retValue;
        }

        protected bool AddToCache(TItem item)
        {
            if (item == null)
            {
                return false;
            }

            AddItem(item);
            return true;
        }        

        protected void AddToCacheWithLock(TItem item, System.Predicate<TItem> match)
        {
            //regardless of using lock, we always requre lock to avoid unexceptional race condition.
            TItem retItem = null;
            try
            {
                // The list is searched again under the writer lock because the reader-locked Find
                // that missed has already released its lock.
                m_cacheLock.AcquireWriterLock(-1);
                retItem = this.m_cache.Find(match);
                if (retItem == null)    //another thread may have added to the cache already
                {
                    AddItem(item);
                }
            }
            catch
            {
            }
            finally
            {
                m_cacheLock.ReleaseWriterLock();
            }
        }

        private void AddItem(TItem item)
        {
            if (m_capacity == cnUnlimited)
            {
                m_cache.Add(item);
                return;
            }

            //overwrite is only available in limitted capacity
            if (m_overwrite > -1)
            {
                // The slot is replaced in place, so the list length stays at Capacity.
                this.m_cache[m_overwrite] = null;   //first remove reference
                this.m_cache[m_overwrite] = item;
                m_overwrite++;
                if (m_overwrite >= m_capacity)
                {
                    m_overwrite = 0;
                }
            }
            else
            {
                m_cache.Add(item);
                // The add that brings Count up to Capacity switches to overwrite mode, starting at
                // slot 0, the oldest item.
                if (m_cache.Count >= m_capacity)
                {
                    m_overwrite = 0;
                }
            }

            return;
        }
    }
}
