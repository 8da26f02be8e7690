/*
 * Declares a struct of three object fields and empty lifecycle methods.
 */
using UnityEngine;

public class PlayerAssetShow : MonoBehaviour
{

    public struct AllAsset
    {
        GameObject stamina;
        GameObject diamond;
        GameObject coin;
    }



    void Start()
    {

    }

    void Update()
    {

    }
}
