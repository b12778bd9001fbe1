/*
 * Declares an attribute whose constructor takes one string and discards it.
 */
using System;

namespace DataAccess
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}
