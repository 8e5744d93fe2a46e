/*
 * Registers Java package mappings with TypeManager, passing empty package and converter lists;
 * Lookup maps a Java type name to a .NET type, or null.
 */
using System;

namespace Java.Interop {

	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new String[]{
					},
					new Converter<String, Type>[]{
					}
			);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type  = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}
	}
}
