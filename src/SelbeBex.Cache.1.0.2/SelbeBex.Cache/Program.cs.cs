/*
 * Keeps at most three key/value pairs and drops the one least recently added or re-added when a
 * fourth arrives. Context is a static front over one shared HashLinkTable. That table pairs a
 * Hashtable from key to list node with a doubly linked list ordered newest first after a sentinel
 * Head. Join moves or inserts a key at the front and evicts from Tail. Match only reads, so
 * lookups never change the order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelbeBex.Cache
{
    public static class Context
    {
        /// <summary>
        /// One table shared by every caller of Context for the life of the process.
        /// </summary>
        static HashLinkTable linkTable = new HashLinkTable();
        public static void Join(object key, object result)
        {
            linkTable.Add(key, result);
        }
        public static string Match(string key)
        {
             // A missing key gives the string "NULL" from FindValue rather than null.
             return linkTable.FindValue(key).ToString(); 
        }
        //清空缓存
        public static void Clean()
        {
            linkTable.Clean();
        }
    }
    class HashLinkTable
    {
        //缓存容量
        const int Size = 3;
        /// <summary>
        /// Maps each key to its list node, so lookup and unlinking need no list walk.
        /// </summary>
        Hashtable table = null;
        //创建一个双向链表
        NodeValue Head;
        NodeValue Tail;

        public HashLinkTable()
        {
            Head = new NodeValue();
            Tail = new NodeValue();
            table = new Hashtable();
        }
        public class NodeValue
        {
            NodeValue pre;
            object key;
            object content;
            NodeValue next;
            public NodeValue Pre
            {
                get { return pre; }
                set { pre = value; }
            }

            public object Key
            {
                get { return key; }
                set { key = value; }
            }

            public object Content
            {
                get { return content; }
                set { content = value; }
            }

            public NodeValue Next
            {
                get { return next; }
                set { next = value; }
            }
        }

        public void Add(object key, object value)
        {
            // A repeated key is unlinked and removed from the table first, so AddNode can reinsert
            // it at the front without Hashtable.Add failing on a duplicate.
            if (ContainsKey(key))
            {
                NodeValue Temp = (NodeValue)table[key];
                //否则将前后节点连在一起
                if (Temp.Next == null)
                {
                    // The node is last, so its predecessor becomes Tail; Pre is never null here,
                    // since the first node's Pre is Head.
                    Temp.Pre.Next = null;
                    Tail = Temp.Pre;
                }
                else
                {
                    // Otherwise the predecessor skips over the node, and the next node's Pre is
                    // pointed back to it.
                    Temp.Pre.Next = (NodeValue)table[Temp.Next.Key];
                }
                if (Temp.Next != null)
                {
                    ((NodeValue)table[Temp.Next.Key]).Pre = Temp.Pre;
                }
                table.Remove(key);
            }
            AddNode(key, value);
           
        }
        public object FindValue(object key)
        {
            // Reads do not move the node, so recency changes only through Add.
            return ContainsKey(key) ? ((NodeValue)table[key]).Content : "NULL";
        }
        //清空缓存
        public void Clean()
        {
            table.Clear();
            Head = new NodeValue();
        }
         private bool ContainsKey(object key)
        {
            return table.ContainsKey(key);
        }
        private void AddNode(object key, object value)
        {
            NodeValue Cur = new NodeValue();
            Cur.Content = value;
            // The new node goes straight after Head, making it the newest.
            Cur.Next = Head.Next;
            Cur.Pre = null;
            Cur.Key = key;
            if (Head.Next != null)
            {
                Head.Next.Pre = Cur;
                Cur.Next = Head.Next;
            }
            else
            {
                // The first node in an empty list is also the oldest, so it becomes Tail.
                Tail = Cur;
            }
            Head.Next = Cur;
            Head.Pre = null;
            Cur.Pre = Head;
            table.Add(key, Cur);
            // With Size 3, adding D after A, B, C makes the count 4, so A at Tail is removed from
            // the table and unlinked, leaving D, C, B.
            if (table.Count > Size)
            {
                NodeValue pre = Tail.Pre;
                table.Remove(Tail.Key);
                Tail = pre;
                Tail.Next = null;
            }
          
            
            
        }
       
    }

    class Program
    {
        static void Main(string[] args)
        {
            // After E the list is E, D, C. Re-adding C gives C, E, D, and adding A evicts D, so
            // the loop prints a, NULL, c, NULL, e.
            Context.Join("A", "a");
            Context.Join("B", "b");
            Context.Join("C", "c");
            Context.Join("D", "d");
            Context.Join("E", "e");
            Context.Join("C", "c");
            Context.Join("A", "a");
            foreach (string key in new string[] { "A", "B", "C", "D", "E" })
            {
                Console.WriteLine(key + ": " + Context.Match(key));
            }
            Console.ReadKey();
        }
    }
}
