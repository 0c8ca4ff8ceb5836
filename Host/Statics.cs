// A fresh start in the same process, for the tests: every static field of the game and of the
// stand-ins back to what it holds at launch. Reflection will not run a class constructor twice,
// so its code is called directly; the game has no static readonly fields that this would miss.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Host
{
    static unsafe class Statics
    {
        public static void Reset(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        }
    }
}
