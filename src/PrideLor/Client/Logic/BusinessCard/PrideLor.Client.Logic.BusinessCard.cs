/*
 * Condition contract: Parse takes a string, and TipsArgs exposes an object array.
 */
namespace PrideLor.Client.Logic.BusinessCard
{
    public interface ICondition
    {
        object[] TipsArgs { get; }

        void Parse(string str);
    }
}
