/*
 * ArrayList of XMLNode with stack-style Pop from the end and a Push that returns the new count.
 */
using UnityEngine;
using System.Collections;

public class XMLNodeList : ArrayList
{
	public XMLNodeList() : base()
	{
	}
	
	public XMLNode Pop()
	{
		XMLNode node = (XMLNode)this[Count-1];
		this.Remove(node);
		
		return node;
	}
	
	public int Push(XMLNode item)
	{
		this.Add(item);
		
		return this.Count;
	}
}
