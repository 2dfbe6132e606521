namespace PrideLor.Client.Logic.ClothDecompose
{
}
