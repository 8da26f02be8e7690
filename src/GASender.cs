/*
 * One static method taking purchase details; its body only sets two locals to null.
 */
using UnityEngine;

public static class GASender {
    public static void PurchaseSuccess(string currency, int amount, string itemType, string itemId, string cartType)
    {
        string receipt = null; 
        string signature = null;
    }
}
