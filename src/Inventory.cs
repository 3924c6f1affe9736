/*
 * Holds the rupee, key and bomb counts, with simple methods to add, remove and read each one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Inventory : MonoBehaviour
{
    public int rupee_count;
    public int key_count;
    public int bomb_count;

    public void addRupee(int num_rupees)
    {
      rupee_count += num_rupees;
    }
    /// <summary>
    /// No lower bound is checked here or in the other remove methods, so removing more than is held
    /// leaves a negative count.
    /// </summary>
    public void removeRupee(int num_rupees)
    {
      rupee_count -= num_rupees;
    }
      public void addKey()
    {
      key_count += 1;
    }
    public void removeKey()
    {
      key_count -= 1;
    }
      public void addBomb(int num_bombs)
    {
      bomb_count += num_bombs;
    }
    public void removeBomb()
    {
      bomb_count -= 1;
    }
    public int GetRupees(){
      return rupee_count;
    }
    public int GetKeys(){
      return key_count;
    }
    public int GetBombs(){
      return bomb_count;
    }
}
