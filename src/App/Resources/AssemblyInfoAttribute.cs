/*
 * Defines an attribute that takes one string and keeps nothing from it.
 */
using System;

namespace App.Resources
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
