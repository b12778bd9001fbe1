using System;
using System.Runtime.CompilerServices;

namespace App.Resources
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
