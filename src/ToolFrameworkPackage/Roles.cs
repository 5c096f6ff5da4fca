using System;

namespace ToolFrameworkPackage
{
    /// <summary>
    /// The role a tool declares, by name, read as the enum the caller asks for.
    /// </summary>
    public class Roles
    {
        private readonly string role;

        public Roles(string role = null)
        {
            this.role = role;
        }

        /// <summary>
        /// The role as a member of T, or T's default when T has no member of that name.
        /// </summary>
        public T To<T>() where T : struct
        {
            return Enum.TryParse(role, true, out T value) ? value : default(T);
        }
    }
}
