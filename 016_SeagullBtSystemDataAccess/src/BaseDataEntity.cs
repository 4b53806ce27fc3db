/*
 * Maps one database table row onto an array of field objects and runs find, count, insert, upsert,
 * update, delete and bulk load against it. The database operations open the shared
 * EntityConnection and start a private transaction only when one is requested and none is active.
 * The ISqlAssistant then builds SQL from the field flags into the connection's single command,
 * which is executed and committed. On failure, a transaction the call started is rolled back and
 * the error is wrapped together with the SQL text. Field flags are the shared state: callers mark
 * fields Selected, UseInWhere or UseInKey, SQL is emitted from those marks, and the Selected marks
 * are cleared once the SQL is built. Afterwards the connection is closed unless it is marked
 * Reusable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
    using BtStringResources;
    using Support;

    /// <summary>
    /// Encapsulates a row/record in a database table.
    /// </summary>
    public class BaseDataEntity : IDataEntity, IEnumerable<IDbField>
    {
        /// <summary>
        /// Operation kinds that ExecScalar and ExecNonQuery switch on and that GetCommandText maps
        /// to message strings. Find, FindFirst, FindLast, Count and Insert are handled by
        /// ExecScalar; InsertNoKey, Delete and Update are handled by ExecNonQuery.
        /// </summary>
        protected enum ECommandType
        {
            Find,
            FindFirst,
            FindLast,
            Count,
            Insert,
            InsertNoKey,
            Delete,
            Update
        }

        /// <summary>
        /// Cap on how many characters of the failing SQL text PrepareEntityException copies into an
        /// EntityException; a 3000-character statement is cut to its first 1024.
        /// </summary>
        private const int cnMessageLimit = 1024;

        /// <summary>
        /// Initializes a new instance of the BaseDataEntity class.
        /// </summary>
        public BaseDataEntity()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BaseDataEntity class.
        /// </summary>
        /// <param name="tableName"></param>
        protected BaseDataEntity(string tableName)
            : base()
        {
            this.m_sTableName = tableName;
        }

        /// <summary>
        /// Its single Command object carries the SQL for every operation, and its Transaction
        /// property decides whether an operation starts a private transaction. It must be assigned
        /// before any database method is called, because those methods use it directly.
        /// </summary>
        private EntityConnection m_connection = null;

        /// <summary>
        /// Gets or sets the EntityConnection object
        /// that is used to communicate with the database.
        /// </summary>
        public EntityConnection Connection
        {
            get
            {
                return m_connection;
            }

            set
            {
                m_connection = value;
            }

        }

        /// <summary>
        /// Builds every SQL string from this entity's field flags and copies DataRow values back
        /// into fields; it must be set before any database call or load.
        /// </summary>
        private ISqlAssistant m_SqlAssistant = null;

        /// <summary>
        /// Gets or sets an object implementing the ISqlAssistant interface
        /// for manipulating SQL query strings.
        /// </summary>
        public ISqlAssistant SqlAssistant
        {
            get
            {
                return m_SqlAssistant;
            }

            set
            {
                m_SqlAssistant = value;
            }
        }

        /// <summary>
        /// Set only by the protected constructor, so the parameterless constructor leaves it empty.
        /// It is reported as the table in every EntityException this class creates.
        /// </summary>
        protected string m_sTableName = string.Empty;

        /// <summary>
        /// Gets the name of the database table related to this entity.
        /// </summary>
        public string TableName
        {
            get
            {
                return m_sTableName;
            }
        }


        /// <summary>
        /// Column fields of the row, assigned by each entity subclass constructor; their order is
        /// the order in which enumeration, flag toggling and value assignment visit them.
        /// </summary>
        protected IDbField[] m_dbFields = null;

        /// <summary>
        /// Iterates the array lazily, so a null m_dbFields shows up as a NullReferenceException on
        /// the first MoveNext rather than at this call. Null entries are yielded as they are, and
        /// ToggleAllFlags and SqlAssistant skip them.
        /// </summary>
        public IEnumerator<IDbField> GetEnumerator()
        {
            foreach (IDbField field in m_dbFields)
            {
                yield return field;
            }
        }

        /// <summary>
        /// The non-generic form required by IEnumerable delegates to the typed iterator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Sets or clears Selected on every non-null field. The operations call it with true to
        /// mark all fields before copying a row in, and with false to drop the marks after building
        /// SQL.
        /// </summary>
        public void ToggleAllSelected(bool bOnOff)
        {
            ToggleAllFlags(DbFlags.Selected, 0, 0, bOnOff, true);
        }

        /// <summary>
        /// Like ToggleAllSelected, but fields carrying excludedFlag are left untouched; for
        /// example, ToggleAllSelectedExcept(DbFlags.Key, true) selects every non-key field.
        /// </summary>
        public void ToggleAllSelectedExcept(int excludedFlag, bool bOnOff)
        {
            ToggleAllFlags(DbFlags.Selected, 0, excludedFlag, bOnOff, true);
        }

        /// <summary>
        /// Moves the Selected mark to UseInWhere: with bOnOff true, each Selected field gets
        /// Toggle(Selected, false) and then Toggle(UseInWhere, true), so that Delete or Update with
        /// bUseKeyFields false filter on those fields.
        /// </summary>
        public void FlagSelectedForWhere(bool bOnOff)
        {
            ToggleAllFlags(DbFlags.UseInWhere, DbFlags.Selected, 0, bOnOff, true);
        }

        /// <summary>
        /// Gives Selected non-key fields UseInKey while keeping their Selected mark, because
        /// bRemoveOld is false; Key fields are skipped by the excluded flag.
        /// </summary>
        public void FlagSelectedForSubKey(bool bOnOff)
        {
            ToggleAllFlags(DbFlags.UseInKey, DbFlags.Selected, DbFlags.Key, bOnOff, false);
        }

        /// <summary>
        /// Applies flag to each non-null field that passes both filters, where a zero excludedFlag
        /// or filterFlag switches that filter off. When bRemoveOld is set and a filter flag is
        /// given, the filter flag is first set to the opposite of bOnOff on the matching field,
        /// which transfers one mark to another.
        /// </summary>
        protected void ToggleAllFlags(int flag, int filterFlag, int excludedFlag, bool bOnOff, bool bRemoveOld)
        {
            if (m_dbFields == null)
            {
                return;
            }

            foreach (IDbField field in m_dbFields)
            {
                if (field != null)
                {
                    if (excludedFlag == 0 || !field.Test(excludedFlag))
                    {
                        if (filterFlag == 0 || field.Test(filterFlag))
                        {
                            if (bRemoveOld && filterFlag != 0)
                            {
                                field.Toggle(filterFlag, !bOnOff);
                            }
                            field.Toggle(flag, bOnOff);
                        }
                    }
                }
            }
        }

        #region Find methods

        /// <summary>
        /// Overridable hook with no base behaviour; the entity classes override it to insert their
        /// row.
        /// </summary>
        public virtual void SaveEntity()
        {
        }

        /// <summary>
        /// The out parameter must be assigned, so the base sets bExisted to false without touching
        /// the database.
        /// </summary>
        public virtual void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            bExisted = false;
        }

        /// <summary>
        /// Loads the first matching row into this entity. It returns the number of fields
        /// AssignValues filled from that row, not a row count, and 0 when nothing matched.
        /// </summary>
        public int Find(bool bTransactional, bool bUseSelectedAsKey, ETableLockType lockType)
        {
            int numberOfRecords = 0;
            bool bPrivateTransaction = false;

            try
            {
                m_connection.Open();

                // A private transaction is begun only when the caller asked for one and none is
                // open, so a call made inside the caller's transaction joins it and leaves commit
                // or rollback to the caller.
                if (bTransactional && m_connection.Transaction == null)
                {
                    m_connection.BeginTransaction();
                    bPrivateTransaction = true;
                }

                // ExecSelectAll builds the SELECT from the current flags, clears the Selected
                // marks, fills a table and copies its first row into this entity.
                numberOfRecords = ExecSelectAll(m_connection.Command, bUseSelectedAsKey, lockType);

                if (bPrivateTransaction)
                {
                    m_connection.CommitTransaction();
                }
            }
            catch (DbSchemaVersionException)
            {
                // Rethrown as-is, so schema version mismatches reach callers unwrapped; this catch
                // has to stay ahead of the general one.
                throw;
            }
            catch (Exception exc)
            {
                if (bPrivateTransaction)
                {
                    m_connection.RollbackTransaction();
                }

                // This runs before the finally block, and ExecSelectAll clears CommandText only on
                // success, so a failed query's SQL is still there for the exception.
                throw PrepareEntityException(BtStrings.IDS_DB_FIND, exc);
            }
            finally
            {
                // A reusable connection stays open for later operations; any other connection is
                // closed on success and on failure.
                if (!m_connection.Reusable)
                {
                    m_connection.Close();
                }
            }

            return numberOfRecords;
        }

        /// <summary>
        /// Finds the first (default) or last key value.
        /// <para>
        /// To find the last key, the primary key cannot be an identity column.
        /// </para>
        /// </summary>
        /// <param name="bTransactional"></param>
        /// <param name="bUseLock"></param>
        /// <param name="bFindLast"></param>
        /// <returns></returns>
        public int FindKey(bool bTransactional, bool bUseLock, bool bFindLast)
        {
            // Find maps to a Fields select and FindLast to a Max select, both with Selected plus
            // Key as the key set. The scalar result becomes the return value, or int.MinValue when
            // the scalar is null.
            return ExecScalar(bFindLast ? ECommandType.FindLast : ECommandType.Find, bTransactional, bUseLock, true);
        }

        /// <summary>
        /// Runs a Count select with no lock type; the result is converted to int, or is
        /// int.MinValue if the scalar comes back null.
        /// </summary>
        public int Count(bool bTransactional, bool bUseSelectedAsKey)
        {
            return ExecScalar(ECommandType.Count, bTransactional, false, bUseSelectedAsKey);
        }
        #endregion


        #region Save methods

        /// <summary>
        /// Emits an insert with auto-numbering and returns the scalar the statement yields,
        /// converted to int; the entity classes store it as their key. When no value comes back,
        /// the result is int.MinValue.
        /// </summary>
        public int Insert(bool bTransactional)
        {
            return ExecScalar(ECommandType.Insert, bTransactional, false, false);
        }

        public int InsertNoKey(bool bTransactional)
        {
            // The insert runs through ExecNonQuery, so the return is the affected row count rather
            // than a key.
            return ExecNonQuery(ECommandType.InsertNoKey, bTransactional, true);
        }
        #endregion


        #region Delete method

        public int Delete(bool bTransactional)
        {
            // Defaults to deleting by the Key fields.
            return Delete(bTransactional, true);
        }

        public int Delete(bool bTransactional, bool bUseKeyFields)
        {
            // With bUseKeyFields false, the WHERE is built from UseInWhere fields instead, which
            // FlagSelectedForWhere sets up.
            return ExecNonQuery(ECommandType.Delete, bTransactional, bUseKeyFields);
        }
        #endregion


        #region Update method

        public int Update(bool bTransactional, bool bUseKeyFields)
        {
            // Returns the affected row count; the WHERE comes from Key fields, or from UseInWhere
            // fields when bUseKeyFields is false.
            return ExecNonQuery(ECommandType.Update, bTransactional, bUseKeyFields);
        }
        #endregion


        #region Upsert method

        /// <summary>
        /// Inserts the row unless a row matching keyFlag already exists. bExisted reports which
        /// path ran, and the return is the found key or the new key, or int.MinValue.
        /// </summary>
        public int InsertIfNotFound(bool bTransactional, int keyFlag, out bool bExisted)
        {
            int nNewKey = int.MinValue;
            bool bPrivateTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional && m_connection.Transaction == null)
                {
                    m_connection.BeginTransaction();
                    bPrivateTransaction = true;
                }

                nNewKey = InsertIfNotFound(m_connection.Command, keyFlag, out bExisted);

                if (bPrivateTransaction)
                {
                    m_connection.CommitTransaction();
                }
            }
            catch (DbSchemaVersionException)
            {
                throw;
            }
            catch (Exception exc)
            {
                if (bPrivateTransaction)
                {
                    m_connection.RollbackTransaction();
                }

                throw PrepareEntityException(BtStrings.IDS_DB_INSERT_UNIQUE_FAIL, exc);
            }
            finally
            {
                // Cleared here because the inner overload returns early with its SQL still set;
                // the catch above has already copied that SQL into the exception.
                m_connection.Command.CommandText = string.Empty;
                if (!m_connection.Reusable)
                {
                    m_connection.Close();
                }
            }

            return nNewKey;
        }
        #endregion


        #region Load methods

        /// <summary>
        /// Loads a generic List of elements of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of entity to load.</typeparam>
        /// <param name="bTransactional"></param>
        /// <param name="bUseSelectedAsKey"></param>
        /// <param name="lockType"></param>
        /// <returns>A generic List{T} of the specified type.</returns>
        public List<T> LoadCollection<T>(bool bTransactional, bool bUseSelectedAsKey, ETableLockType lockType) where T : BaseDataEntity, new()
        {
            DataTable dataTable = new DataTable();
            int numberOfRecords = 0;
            bool bPrivateTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional && m_connection.Transaction == null)
                {
                    m_connection.BeginTransaction();
                    bPrivateTransaction = true;
                }

                // All matching rows go into dataTable; this entity's own fields are used only to
                // build the SELECT.
                numberOfRecords = ExecSelectAll(m_connection.Command, dataTable, bUseSelectedAsKey, lockType);

                if (bPrivateTransaction)
                {
                    m_connection.CommitTransaction();
                }
            }
            catch (DbSchemaVersionException)
            {
                throw;
            }
            catch (Exception exc)
            {
                if (bPrivateTransaction)
                {
                    m_connection.RollbackTransaction();
                }

                throw PrepareEntityException(BtStrings.IDS_DB_LOAD_FAIL, exc);
            }
            finally
            {
                if (!m_connection.Reusable)
                {
                    m_connection.Close();
                }
            }

            // No rows gives null rather than an empty list, so callers must check for null.
            if (numberOfRecords <= 0)
            {
                return null;
            }

            List<T> returnList = new List<T>();

            try
            {
                T item;
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    item = new T();

                    // Each item is a fresh T. Its fields are marked Selected so AssignValues
                    // copies every non-null column, then unmarked so the item starts with no
                    // selection.
                    item.ToggleAllSelected(true);
                    m_SqlAssistant.AssignValues(item, dataRow);
                    item.ToggleAllSelected(false);

                    returnList.Add(item);
                }
            }
            catch (DbSchemaVersionException)
            {
                throw;
            }
            catch (Exception exc)
            {
                // Copy failures, such as a Selected field whose column is absent from the row, are
                // reported with the copy message. ExecSelectAll already cleared CommandText, so
                // the exception carries no SQL.
                throw PrepareEntityException(BtStrings.IDS_DB_COPY_FAIL, exc);
            }

            return returnList;
        }
        #endregion


        #region Protected methods

        /// <summary>
        /// Chooses the flag pair passed to EmitSelect. With bUseSelectedAsKey, keyFlag is
        /// Selected|Key and fieldFlag is Key; otherwise keyFlag is Key and fieldFlag is Selected.
        /// </summary>
        protected static void SetFlags(ref int keyFlag, ref int fieldFlag, bool bUseSelectedAsKey)
        {
            if (bUseSelectedAsKey)
            {
                keyFlag = DbFlags.Selected | DbFlags.Key;
                fieldFlag = DbFlags.Key;
            }
            else
            {
                keyFlag = DbFlags.Key;
                fieldFlag = DbFlags.Selected;
            }
        }

        /// <summary>
        /// Only the first row of the result is copied into this entity; any later rows are ignored.
        /// </summary>
        protected int ExecSelectAll(DbCommand cmd, bool bUseSelectedAsKey, ETableLockType lockType)
        {
            DataTable table = new DataTable();
            int numberOfRecords = 0;

            ExecSelectAll(cmd, table, bUseSelectedAsKey, lockType);

            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];

                // Marking every field makes AssignValues copy all non-null columns of the row, and
                // the marks are cleared again afterwards.
                ToggleAllSelected(true);
                numberOfRecords = m_SqlAssistant.AssignValues(this, row);
                ToggleAllSelected(false);
            }

            return numberOfRecords;
        }

        protected int ExecSelectAll(DbCommand cmd, DataTable table, bool bUseSelectedAsKey, ETableLockType lockType)
        {
            DbDataAdapter da = EntityFactory.DbFactory.CreateDataAdapter();
            int keyFlag = 0;
            int fieldFlag = 0;
            SetFlags(ref keyFlag, ref fieldFlag, bUseSelectedAsKey);

            // The SELECT must be built before the Selected marks are cleared on the next line,
            // because the assistant reads those marks.
            cmd.CommandText = m_SqlAssistant.EmitSelect(this, ESqlSelect.All, lockType, fieldFlag, keyFlag);
            ToggleAllSelected(false);
            da.SelectCommand = cmd;
            da.Fill(table);
            // Cleared only after a successful fill; if Fill throws, the SQL remains for the
            // caller's exception message.
            cmd.CommandText = string.Empty;

            return table.Rows.Count;
        }

        /// <summary>
        /// Builds DELETE, INSERT or UPDATE into the shared command and returns ExecuteNonQuery's
        /// affected row count.
        /// </summary>
        protected int ExecNonQuery(ECommandType cmdType, bool bTransactional, bool bUseKeyFields)
        {
            int rowsAffected = -1;
            bool bPrivateTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional && m_connection.Transaction == null)
                {
                    m_connection.BeginTransaction();
                    bPrivateTransaction = true;
                }

                // Other command types leave CommandText as the previous operation's cleanup left
                // it, normally empty, so they fall into the no-SQL error below.
                switch (cmdType)
                {
                    case ECommandType.Delete:
                        m_connection.Command.CommandText = m_SqlAssistant.EmitDelete(this, bUseKeyFields ? DbFlags.Key : DbFlags.UseInWhere);
                        break;

                    case ECommandType.InsertNoKey:
                        m_connection.Command.CommandText = m_SqlAssistant.EmitInsert(this, false);
                        break;

                    case ECommandType.Update:
                        m_connection.Command.CommandText = m_SqlAssistant.EmitUpdate(this, bUseKeyFields ? DbFlags.Key : DbFlags.UseInWhere);
                        break;
                }
                // Clearing happens after the SQL text is built, so the marks still shape this
                // statement but not the next one.
                ToggleAllSelected(false);

                // An empty or null SQL string raises an EntityException here; the general catch
                // then wraps it again as the inner exception of another EntityException.
                if (string.IsNullOrEmpty(m_connection.Command.CommandText))
                {
                    throw new EntityException(m_sTableName, string.Empty,
                                              string.Format(BtStrings.IDS_DB_OP_FAIL_NO_SQL,
                                                            GetCommandText(cmdType)), null);
                }

                rowsAffected = m_connection.Command.ExecuteNonQuery();

                if (bPrivateTransaction)
                {
                    m_connection.CommitTransaction();
                }
            }
            catch (DbSchemaVersionException)
            {
                throw;
            }
            catch (Exception exc)
            {
                if (bPrivateTransaction)
                {
                    m_connection.RollbackTransaction();
                }

                throw PrepareEntityException(GetCommandText(cmdType), exc);
            }
            finally
            {
                // Cleared after the catch has read it, so exceptions include the SQL but the next
                // operation starts with an empty command.
                m_connection.Command.CommandText = string.Empty;
                if (!m_connection.Reusable)
                {
                    m_connection.Close();
                }
            }

            return rowsAffected;
        }

        /// <summary>
        /// Runs a statement that yields one value and converts it to int. For Insert this is an
        /// auto-numbered insert; otherwise it is a SELECT shaped by cmdType (Count, Fields for
        /// Find, Min, Max). bUseLock requests an exclusive lock type, and the result is
        /// int.MinValue when the scalar is null or DBNull.
        /// </summary>
        protected int ExecScalar(ECommandType cmdType, bool bTransactional, bool bUseLock, bool bUseSelectedAsKey)
        {
            int nReturnedValue = int.MinValue;
            object oReturnValue = null;
            object keyObj = null;
            int keyFlag = 0;
            int fieldFlag = 0;
            SetFlags(ref keyFlag, ref fieldFlag, bUseSelectedAsKey);

            bool bPrivateTransaction = false;

            try
            {
                m_connection.Open();

                if (bTransactional && m_connection.Transaction == null)
                {
                    m_connection.BeginTransaction();
                    bPrivateTransaction = true;
                }

                if (cmdType == ECommandType.Insert)
                {
                    m_connection.Command.CommandText = m_SqlAssistant.EmitInsert(this, true);
                }
                else
                {
                    ESqlSelect sqlSelect = ESqlSelect.All;
                    switch (cmdType)
                    {
                        case ECommandType.Count:
                            sqlSelect = ESqlSelect.Count;
                            break;
                        case ECommandType.Find:
                            sqlSelect = ESqlSelect.Fields;
                            break;
                        case ECommandType.FindFirst:
                            sqlSelect = ESqlSelect.Min;
                            break;
                        case ECommandType.FindLast:
                            sqlSelect = ESqlSelect.Max;
                            break;
                    }
                    ETableLockType lockType = bUseLock ? ETableLockType.Exclusive : ETableLockType.None;

                    m_connection.Command.CommandText = m_SqlAssistant.EmitSelect(this, sqlSelect, lockType, fieldFlag,
                                                                                 keyFlag);
                }
                ToggleAllSelected(false);

                if (string.IsNullOrEmpty(m_connection.Command.CommandText))
                {
                    throw new EntityException(m_sTableName, string.Empty,
                                              string.Format(BtStrings.IDS_DB_OP_FAIL_NO_SQL,
                                                            GetCommandText(cmdType)), null);
                }

                oReturnValue = m_connection.Command.ExecuteScalar();

                if (oReturnValue != null && oReturnValue != DBNull.Value)
                {
                    // Convert.ChangeType accepts any IConvertible value; for example, a decimal 42
                    // becomes 42. Values outside the int range throw OverflowException, which the
                    // general catch wraps.
                    keyObj = Convert.ChangeType(oReturnValue, typeof (int));
                    nReturnedValue = (int) keyObj;
                }

                if (bPrivateTransaction)
                {
                    m_connection.CommitTransaction();
                }
            }
            catch (DbSchemaVersionException)
            {
                throw;
            }
            catch (InvalidOperationException ioe)
            {
                if (bPrivateTransaction)
                {
                    m_connection.RollbackTransaction();
                }

                EntityException e = PrepareEntityException(GetCommandText(cmdType), ioe);
                e.ConnectionBroken = true;
                throw e;
            }
            catch (Exception exc)
            {
                if (bPrivateTransaction)
                {
                    m_connection.RollbackTransaction();
                }

                throw PrepareEntityException(GetCommandText(cmdType), exc);
            }
            finally
            {
                m_connection.Command.CommandText = string.Empty;
                if (!m_connection.Reusable)
                {
                    m_connection.Close();
                }
            }

            return nReturnedValue;
        }

        /// <summary>
        /// Uses the caller's command and transaction. It first selects the Key column of a row
        /// matching keyFlag, requesting an exclusive lock type; if a value comes back, the row
        /// exists and that key is returned with bExisted true. Otherwise it inserts with
        /// auto-numbering and returns the new key, or int.MinValue when the insert yields nothing.
        /// </summary>
        protected int InsertIfNotFound(DbCommand cmd, int keyFlag, out bool bExisted)
        {
            bExisted = false;
            cmd.CommandText = m_SqlAssistant.EmitSelect(this, ESqlSelect.Fields, ETableLockType.Exclusive,
                                                        DbFlags.Key, keyFlag);
            object tempValue = cmd.ExecuteScalar();

            object keyObj = null;
            // ExecuteScalar returns null when the select matches no row, which is what sends
            // control on to the insert.
            if (tempValue != null)
            {
                bExisted = true;
                keyObj = Convert.ChangeType(tempValue, typeof (int));
                return (int) keyObj;
            }

            cmd.CommandText = m_SqlAssistant.EmitInsert(this, true);
            ToggleAllSelected(false);
            tempValue = cmd.ExecuteScalar();
            if (tempValue != null && tempValue != DBNull.Value)
            {
                keyObj = Convert.ChangeType(tempValue, typeof (int));
                return (int) keyObj;
            }

            cmd.CommandText = string.Empty;

            return int.MinValue;
        }

        /// <summary>
        /// Formats the message with the data service name and copies up to cnMessageLimit
        /// characters of the current CommandText, so it has to be called before CommandText is
        /// cleared.
        /// </summary>
        protected EntityException PrepareEntityException(string sMessage, Exception eOuter)
        {
            string sNewMessage = string.Format(BtStrings.IDS_DB_FAIL_FORMAT, BtStrings.IDS_DATASERVICE_NAME, sMessage);

            int stopat = Math.Min(m_connection.Command.CommandText.Length, cnMessageLimit);
            return new EntityException(m_sTableName, m_connection.Command.CommandText.Substring(0, stopat), sNewMessage, eOuter);
        }

        /// <summary>
        /// Maps an operation to its resource string. All four select kinds share the find message,
        /// both insert kinds share the insert message, and anything else gets the unknown text.
        /// </summary>
        protected string GetCommandText(ECommandType cmdType)
        {
            switch (cmdType)
            {
                case ECommandType.Delete:
                    return BtStrings.IDS_DB_DELETE;

                case ECommandType.Find:
                case ECommandType.FindFirst:
                case ECommandType.FindLast:
                case ECommandType.Count:
                    return BtStrings.IDS_DB_FIND;

                case ECommandType.Insert:
                case ECommandType.InsertNoKey:
                    return BtStrings.IDS_DB_INSERT;

                case ECommandType.Update:
                    return BtStrings.IDS_DB_UPDATE;
            }
            return BtStrings.IDS_UNKNOWN;
        }
        #endregion
    }
}
