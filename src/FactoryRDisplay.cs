using UnityEngine;

// Declare the factory
public class FactoryRDisplayHead : FactoryRegister<GameObject>
{
	public FactoryRDisplayHead()
	{
		// Head displays are the shared "RodSquare" prefab, not FacotryHeadDisplay.
		RegisterFactory(typeof(NumConfig), new FactoryPrefabGo("RodSquare"));
	}
}

// Declare the factory
public class FactoryRDisplayMini : FactoryRegister<GameObject>
{
	public FactoryRDisplayMini()
	{
		RegisterFactory(typeof(NumConfig), new FactoryMiniRodDisplay());
	}
}

// Declare the factory
public class FactoryRDisplayWrite : FactoryRegister<GameObject>
{
	public FactoryRDisplayWrite()
	{
		// Each register maps NumConfig to one factory, picked by config type.
		RegisterFactory(typeof(NumConfig), new FactoryWriteDispay());
	}
}

// Declare the factory for the full Green Rod
public class FactoryRDisplayFullRod : FactoryRegister<GameObject>
{
	public FactoryRDisplayFullRod()
	{
		// Full rods use the "Rod" prefab directly rather than FactoryFullRodDisplay.
		RegisterFactory(typeof(NumConfig), new FactoryPrefabGo("Rod"));
	}
}

// Declare the factory
public class FactoryRDisplayOsmose : FactoryRegister<GameObject>
{
	public FactoryRDisplayOsmose()
	{
		RegisterFactory(typeof(NumConfig), new FactoryPrefabGo("Osmose"));
	}
}
