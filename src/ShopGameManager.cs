/*
 * Empty class with no state, only a default constructor.
 */
using UnityEngine;

public class ShopGameManager {
    public ShopGameManager() {}
}
