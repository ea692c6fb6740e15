/*
 * Marks a class with a single author name string.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Class)]
public class PRIDALINAuthor : System.Attribute {
	public string name;

   	public PRIDALINAuthor(string _name) {
      name = _name;
   }
}
