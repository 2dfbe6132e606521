/*
 * Holds one mall UI category value and no behavior.
 */
using PrideLor.Client.Common;
 
public class UIMallExData
{
	public MallUICategory m_Category;
}
