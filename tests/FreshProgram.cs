using System;
using System.Reflection;
using System.Reflection.Emit;
using Xunit.Sdk;

[assembly: FreshProgram]

// Each test is a new run of the program: the game's static fields start as they do when it is loaded
// (their initializers run again), so no test sees what an earlier one left in them.
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
public class FreshProgramAttribute : BeforeAfterTestAttribute
{
	public override void Before(MethodInfo methodUnderTest)
	{
		foreach (Type type in typeof(GameMgr).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters || type.Name.StartsWith("<") || type.FullName.Contains("+<"))
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer != null)
				RunInitializer(type);
		}
	}

	// Reflection runs a type initializer only once; a call from emitted code runs it again.
	static void RunInitializer(Type type)
	{
		DynamicMethod method = new DynamicMethod("Init", null, Type.EmptyTypes, type.Module, true);
		ILGenerator il = method.GetILGenerator();
		il.Emit(OpCodes.Call, type.TypeInitializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}
}
