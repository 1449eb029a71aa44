/*
 * Declares data access for entity classes with a parameterless constructor: reads, single and
 * batch inserts, and updates.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.ralrira.calrarex.manager
{
    public interface IRepository<T> where T : class, new()
    {
        List<T> Get();
        T Get(int id);
        List<T> Get(Expression<Func<T, bool>> predicate);
        /// <summary>
        /// TValue is the type of the sort key; both arguments default to null.
        /// </summary>
        List<T> Get<TValue>(Expression<Func<T, bool>> predicate = null, Expression<Func<T, TValue>> orderBy = null);
        void InsertMultiple(List<T> entity);
        int Update(T entity);
        int Insert(T entity);
    }
}
