/*
 * Marks components as belonging to the Entitas context named App.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class AppAttribute : ContextAttribute
{
	public AppAttribute() : base("App")
	{
	}
}
