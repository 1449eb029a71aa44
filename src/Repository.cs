using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;
using Environment = System.Environment;
using Path = System.IO.Path;
using System.IO;
using Android.App;


namespace com.ralrira.calrarex.manager
{
	/// <summary>
	/// Generic SQLite-net repository. T needs a parameterless constructor because SQLite-net
	/// creates a T for each row and then fills in its columns.
	/// </summary>
	public class Repository<T>:IRepository<T> where T:class,new()
	{
		private SQLiteConnection db;

		/// <summary>
		/// Each instance opens its own connection to the file named by UILogic.DBName() in the
		/// personal folder, the same path MainActivity uses when it creates the tables.
		/// </summary>
		public Repository ()
		{

			string strPath= Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments);
			string strDBPath = Path.Combine (strPath, UILogic.DBName ());
			db = new SQLiteConnection (strDBPath);

		}

	 

		/// <summary>
		/// Return list of all records
		/// </summary>
		/// <returns></returns>
		public List<T> Get ()
		{
			return db.Table<T> ().ToList ();
		}

		public List<T> Get (Expression<Func<T, bool>> predicate)
		{
			return Get<object> (predicate);
		}

		/// <summary>
		/// Return filtered and ordered list of records
		/// </summary>
		/// <param name="predicate">Filter expression</param>
		/// <param name="orderBy">Sort key expression</param>
		/// <returns></returns>
		public List<T> Get<TValue> (Expression<Func<T, bool>> predicate = null, Expression<Func<T, TValue>> orderBy = null)
		{
			// The filter is applied before the ordering. Either can be null, and with both null
			// every row comes back unsorted.
			TableQuery<T> query = db.Table<T> ();
			if (predicate != null)
				query = query.Where (predicate);
			if (orderBy != null)
				query = query.OrderBy (orderBy);
			return query.ToList ();
		}


		/// <summary>
		/// Get entity based record id passed
		/// </summary>
		/// <param name="id"> Id of the record to be fetch</param>
		/// <returns></returns>
		public T Get (int id)
		{
			// Find returns null when no row has this primary key.
			return db.Find<T> (id);
		}



		/// <summary>
		/// Returns the number of rows changed, so 0 means no row matched the entity's primary key.
		/// </summary>
		public int Update (T entity)
		{
			return db.Update (entity);
		}



		/// <summary>
		/// Insert object to db
		/// </summary>
		/// <param name="entity">Objet with data</param>
		/// <returns></returns>
		public int Insert (T entity)
		{
			return db.Insert (entity);
		}

		/// <summary>
		/// Insert multiple object to db
		/// </summary>
		/// <param name="entity">Objets with data in list format</param>
		/// <returns></returns>
		public void InsertMultiple (List<T> entity)
		{
			db.InsertAll (entity);
		}
	}
}
