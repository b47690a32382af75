/*
 * Manages search fields keyed by a 64-bit id: add, update, read, delete and enumerate them, and
 * read or replace each field's search values.
 */
using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    public interface IJalderiaSearchFieldManager
    {
        void AddSearchField(ref JalderiaSearchFieldInfo fieldInfo);

        void DeleteSearchField(Int64 fieldId);

        /// <summary>
        /// Takes fieldInfo by value, unlike Add and Get, which take it by ref.
        /// </summary>
        Boolean UpdateSearchField(JalderiaSearchFieldInfo fieldInfo);

        Boolean GetSearchField(ref JalderiaSearchFieldInfo fieldInfo);        

        IList<JalderiaSearchFieldInfo> EnumSearchFields();

        Object[] GetSearchValues(Int64 fieldId);

        void SetSearchValues(Int64 fieldId, Object[] values);

        /// <summary>
        /// A read separate from GetSearchValues, with no matching setter.
        /// </summary>
        Object[] GetFieldValues(Int64 fieldId);
    }
}
