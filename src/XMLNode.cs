/*
 * Hashtable-based XML node with path lookup. A path splits on '>', and each part after a list name
 * is a numeric index, e.g. 'items>0>name' takes list items, its first node, then its name entry.
 */
using UnityEngine;
using System.Collections;
using System;

public class XMLNode : Hashtable
{
	public XMLNode() : base()
	{
	}
	
	public XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList; 
	}
	
	public XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}
	
	public string GetValue(string path)
	{
		return GetObject(path) as string;
	}
	
	private object GetObject(string path)
	{
		string[] nodes = path.Split('>');
		
		//начинаем с корневой ноды
		XMLNode node = this;
		XMLNodeList list = null;
		bool isList = false;
		
		for (int i=0; i < nodes.Length; i++)
		{
			if (isList == true)
			{
				node = (XMLNode)list[Int32.Parse(nodes[i])];
				isList = false;
			}
			else
			{
				// A non-list entry ends the walk and is returned at once, even if parts remain; a
				// missing key gives null.
				object obj=node[nodes[i]];
				
				if (obj is ArrayList)
				{
					list = (XMLNodeList)obj;
					isList = true;
				}
				else
				{
					return obj;
				}
			}
		}
		
		// A path ending on a list name returns the list, and one ending on an index returns that
		// node.
		if (isList == true) return list;
		
		return node;
	}
}
