/*
 * Keeps suppliers in a SQLite file through one reflective helper, Db, and thin per-table classes
 * built on it. A read runs SQL and copies each column X into property mX of a new entity. A save
 * asks SQLite for the table's columns and writes each mX back, inserting when mId is 0. Reads and
 * the supplier delete open and close their own connection. SupplierDB.Save writes the supplier and
 * then its children under the returned id, all inside one transaction. UserDB checks logins and
 * reads per-module rights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Selvinix.Systems.BusinessEntities;

namespace Selvinix.Systems.Dal
{
    using Supplier = Selvinix.Systems.BusinessEntities.Supplier;

    /// <summary>
    /// The SQLite database named by the "Database" setting, created from schema.sql on first
    /// open. A column X is read into and written from the entity property mX.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Read once, when the class is first used; a relative path is taken from the process's
        /// current directory.
        /// </summary>
        public static string mDatabase = ConfigurationManager.AppSettings["Database"] ?? "supplier.db";

        public static SqliteConnection Open()
        {
            // Tested before opening, because opening creates an empty file, after which the schema
            // would not be applied.
            bool create = !File.Exists(mDatabase);
            // SQLite enforces foreign keys only on connections that ask for it, so the schema's
            // foreign keys hold only for connections made here.
            var c = new SqliteConnection("Data Source=" + mDatabase + ";Foreign Keys=True");
            c.Open();
            // The whole schema script runs as one command, which executes its statements in turn.
            if (create)
                using (var schema = new StreamReader(typeof(Db).Assembly.GetManifestResourceStream("schema.sql")))
                    Command(c, null, schema.ReadToEnd()).ExecuteNonQuery();
            return c;
        }

        /// <summary>The values are bound in order as @p0, @p1, ...</summary>
        public static SqliteCommand Command(SqliteConnection c, SqliteTransaction t, string sql, params object[] values)
        {
            var cmd = new SqliteCommand(sql, c, t);
            // values[i] binds to @p followed by i, so @p0 in the SQL takes the first value; null
            // is sent as DBNull, the value ADO.NET uses for SQL NULL.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        public static int Execute(SqliteTransaction t, string sql, params object[] values)
        {
            // Runs on the transaction's own connection so the statement joins the transaction;
            // returns the count of changed rows.
            return Command(t.Connection, t, sql, values).ExecuteNonQuery();
        }

        /// <summary>Reads the rows into a list of entities, L being a List of the entity.</summary>
        public static L Query<L>(string sql, params object[] values) where L : IList, new()
        {
            var list = new L();
            // L must be List<T> or derive directly from it: List<Supplier> gives Supplier from
            // itself, and SupplierCollection gives it from its base.
            Type type = (typeof(L).IsGenericType ? typeof(L) : typeof(L).BaseType).GetGenericArguments()[0];
            using (var c = Open())
            using (var r = Command(c, null, sql, values).ExecuteReader())
                while (r.Read())
                {
                    object o = Activator.CreateInstance(type);
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        // A column aliased as SupplierCategoryName fills mSupplierCategoryName; a
                        // column with no matching property is skipped, and a NULL leaves the
                        // property at its default.
                        var p = type.GetProperty("m" + r.GetName(i));
                        // Convert.ChangeType turns the stored value into the property type, e.g.
                        // the INTEGER 1, read as a long, becomes true for a bool or 1 for an int.
                        if (p != null && !r.IsDBNull(i))
                            p.SetValue(o, Convert.ChangeType(r.GetValue(i), p.PropertyType, CultureInfo.InvariantCulture));
                    }
                    list.Add(o);
                }
            return list;
        }

        /// <summary>Reads the first two columns as id and name.</summary>
        public static List<KeyValuePair<int, string>> Lookup(string sql, params object[] values)
        {
            // Expects a non-null integer id and a text name in the first two columns;
            // FirstOrDefault of an empty result gives the pair (0, null).
            var list = new List<KeyValuePair<int, string>>();
            using (var c = Open())
            using (var r = Command(c, null, sql, values).ExecuteReader())
                while (r.Read())
                    list.Add(new KeyValuePair<int, string>(r.GetInt32(0), r.GetString(1)));
            return list;
        }

        /// <summary>
        /// Inserts the entity when its mId is 0, else updates it, and returns its id. A table
        /// with a SupplierId column is a child of the supplier given: the row is written under
        /// that supplier, and an update touches only a row of that supplier.
        /// </summary>
        public static int Save(SqliteTransaction t, string table, object o, int supplierId = 0)
        {
            var columns = new List<string>();
            using (var r = Command(t.Connection, t, "PRAGMA table_info(" + table + ")").ExecuteReader())
                while (r.Read())
                    if (r.GetString(1) != "Id") columns.Add(r.GetString(1));
            var type = o.GetType();
            // The object is stamped before its values are read, so the row and the object both
            // carry the supplier id; with the default supplierId 0 a child would be written under
            // 0.
            if (columns.Contains("SupplierId")) type.GetProperty("mSupplierId").SetValue(o, supplierId);
            // Each written column needs a property named m plus the column, and mId must be an
            // int, or the reflection here throws.
            int id = (int)type.GetProperty("mId").GetValue(o);
            // Example: for columns Name and SupplierId with mId 5 the SQL is "UPDATE T SET Name =
            // @Name, SupplierId = @SupplierId WHERE Id = @Id AND SupplierId = @SupplierId", so a
            // row of another supplier is left unchanged without an error.
            var cmd = Command(t.Connection, t, id > 0
                ? "UPDATE " + table + " SET " + string.Join(", ", columns.Select(n => n + " = @" + n)) + " WHERE Id = @Id"
                  + (columns.Contains("SupplierId") ? " AND SupplierId = @SupplierId" : "")
                : "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (@" + string.Join(", @", columns) + ")");
            cmd.Parameters.AddWithValue("@Id", id);
            foreach (var n in columns)
                cmd.Parameters.AddWithValue("@" + n, type.GetProperty("m" + n).GetValue(o) ?? DBNull.Value);
            cmd.ExecuteNonQuery();
            // An update returns the given id whether or not a row matched. After an insert,
            // last_insert_rowid() on the same connection comes back as a boxed long and is unboxed
            // as long before narrowing to int.
            return id > 0 ? id : (int)(long)Command(t.Connection, t, "SELECT last_insert_rowid()").ExecuteScalar();
        }

        internal static void Each<T>(IEnumerable<T> items, Action<T> action)
        {
            // A null sequence runs the action zero times, which is how a save skips a child list
            // left null.
            if (items != null) foreach (var item in items) action(item);
        }
    }

    public static class SupplierDB
    {
        public static SupplierCollection GetList(SupplierCriteria criteria)
        {
            // The name is wrapped in % signs, e.g. "ac" becomes "%ac%" and matches "Acme" since
            // SQLite's LIKE ignores ASCII case; a % or _ in the name acts as a wildcard.
            return Db.Query<SupplierCollection>("SELECT * FROM Supplier WHERE Name LIKE @p0 ORDER BY Name", "%" + criteria.mName + "%");
        }

        public static Supplier GetItem(int id)
        {
            // The subquery gives NULL for a supplier with no accreditation, which leaves
            // mSupplierAccreditationId 0; an unknown id returns no row, so the result is null.
            return Db.Query<SupplierCollection>(
                "SELECT s.*, (SELECT MAX(Id) FROM SupplierAccreditation WHERE SupplierId = s.Id) AS SupplierAccreditationId FROM Supplier s WHERE s.Id = @p0",
                id).FirstOrDefault();
        }

        /// <summary>
        /// Writes the supplier, then its children under its id, in one transaction. Removed
        /// addresses are deleted and removed criteria disabled, each only for this supplier.
        /// </summary>
        public static int Save(Supplier s)
        {
            using (var c = Db.Open())
            using (var t = c.BeginTransaction())
            {
                // The supplier goes first so a new one has an id before its children are written
                // under it.
                int id = Db.Save(t, "Supplier", s);
                Db.Each(s.mSupplierAddressesDetailCollection, a => Db.Save(t, "SupplierAddressesDetail", a, id));
                // The SupplierId condition stops a removed row of another supplier from being
                // deleted; a row with mId 0 matches nothing.
                Db.Each(s.mDeletedSupplierAddressesDetailCollection, a =>
                    Db.Execute(t, "DELETE FROM SupplierAddressesDetail WHERE Id = @p0 AND SupplierId = @p1", a.mId, id));
                Db.Each(s.mSupplierAccreditationCollection, a => Db.Save(t, "SupplierAccreditation", a, id));
                // Details carry only the supplier id, so they are stored per supplier rather than
                // per accreditation.
                Db.Each(s.mSupplierAccreditationDetailCollection, d => Db.Save(t, "SupplierAccreditationDetail", d, id));
                // Removed criteria are disabled rather than deleted, so the rows remain but
                // SupplierAccreditationDetailDB.GetList stops returning them.
                Db.Each(s.mDeletedSupplierAccreditationDetailCollection, d =>
                    Db.Execute(t, "UPDATE SupplierAccreditationDetail SET Disable = 1 WHERE Id = @p0 AND SupplierId = @p1", d.mId, id));
                // Commit comes last, so an exception in any write leaves the transaction
                // uncommitted, and its disposal rolls back every write, the supplier included.
                t.Commit();
                return id;
            }
        }

        /// <summary>Removes the supplier; its addresses and accreditations go with it.</summary>
        public static void Delete(Supplier s)
        {
            // Runs on its own connection with no transaction and names only the supplier row, so
            // removal of its children rests on the schema.
            using (var c = Db.Open())
                Db.Command(c, null, "DELETE FROM Supplier WHERE Id = @p0", s.mId).ExecuteNonQuery();
        }
    }

    public static class SupplierAddressesDetailDB
    {
        public static SupplierAddressesDetailCollection GetList(SupplierAddressesDetailCriteria criteria)
        {
            return Db.Query<SupplierAddressesDetailCollection>("SELECT * FROM SupplierAddressesDetail WHERE SupplierId = @p0 ORDER BY Id", criteria.mSupplierId);
        }
    }

    public static class SupplierAccreditationDB
    {
        /// <summary>
        /// LEFT JOINs keep an accreditation whose category or users are missing; the three user
        /// names fall back to empty text while the category name stays NULL. The trailing space
        /// lets a WHERE clause be appended.
        /// </summary>
        const string Select =
            "SELECT a.*, c.Name AS SupplierCategoryName, COALESCE(p.FullName, '') AS PreparedByName, " +
            "COALESCE(k.FullName, '') AS CheckedByName, COALESCE(v.FullName, '') AS ApprovedByName " +
            "FROM SupplierAccreditation a LEFT JOIN SupplierCategory c ON c.Id = a.SupplierCategoryId " +
            "LEFT JOIN Users p ON p.Id = a.PreparedById LEFT JOIN Users k ON k.Id = a.CheckedById " +
            "LEFT JOIN Users v ON v.Id = a.ApprovedById ";

        public static SupplierAccreditation GetItem(int id)
        {
            return Db.Query<SupplierAccreditationCollection>(Select + "WHERE a.Id = @p0", id).FirstOrDefault();
        }

        public static SupplierAccreditationCollection GetList(int supplierId)
        {
            // Accreditations on the same date come with the higher Id first.
            return Db.Query<SupplierAccreditationCollection>(Select + "WHERE a.SupplierId = @p0 ORDER BY a.Date DESC, a.Id DESC", supplierId);
        }
    }

    public static class SupplierAccreditationDetailDB
    {
        /// <summary>The criteria of the supplier that are not disabled, with their names.</summary>
        public static SupplierAccreditationDetailCollection GetList(SupplierAccreditationDetailCriteria criteria)
        {
            // The inner join drops a detail whose criterion no longer exists; the name and percent
            // come from the criterion, the rate from the detail.
            return Db.Query<SupplierAccreditationDetailCollection>(
                "SELECT d.*, c.CriteriaName, c.CriteriaPercent FROM SupplierAccreditationDetail d " +
                "JOIN SupplierCategoryDetail c ON c.Id = d.SupplierCategoryDetailId WHERE d.SupplierId = @p0 AND d.Disable = 0 ORDER BY d.Id",
                criteria.mSupplierId);
        }
    }

    public static class SupplierCategoryDetailDB
    {
        public static SupplierCategoryDetailCollection GetList(SupplierCategoryDetailCriteria criteria)
        {
            // Id is aliased so it fills mSupplierCategoryDetailId; Rate is not selected, so mRate
            // stays 0.
            return Db.Query<SupplierCategoryDetailCollection>(
                "SELECT Id AS SupplierCategoryDetailId, CriteriaName, CriteriaPercent FROM SupplierCategoryDetail WHERE SupplierCategoryId = @p0 ORDER BY Id",
                criteria.mSupplierCategoryId);
        }
    }

    public static class UserDB
    {
        /// <summary>The id and full name of the user, or id 0 when the name or password is wrong.</summary>
        public static KeyValuePair<int, string> Login(string userName, string password)
        {
            // Both values must equal the stored ones exactly, case included under SQLite's default
            // text comparison; the name of the default pair is null.
            return Db.Lookup("SELECT Id, FullName FROM Users WHERE UserName = @p0 AND Password = @p1", userName, password).FirstOrDefault();
        }

        /// <summary>The ten allow_ flags of the user for the module, all false when it has none.</summary>
        public static bool[] Rights(int userId, short module)
        {
            // The first two columns of the matching row are skipped and the next ten read in
            // order, so column 2 fills rights[0]; only the first matching row counts.
            var rights = new bool[10];
            using (var c = Db.Open())
            using (var r = Db.Command(c, null, "SELECT * FROM UserRights WHERE UserId = @p0 AND ModuleId = @p1", userId, module).ExecuteReader())
                if (r.Read())
                    for (int i = 0; i < rights.Length; i++) rights[i] = r.GetBoolean(i + 2);
            return rights;
        }
    }
}
