/*
 * Single shared table of response texts kept under two kinds of key. Success texts are stored per
 * reply type under the default MessageError value, and error texts per code under typeof(object).
 * Because the inner keys differ, a code and a reply type never overwrite each other even when the
 * code equals the default value.
 */
using System;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.Utils.Generics;
using System.Collections.Generic;

namespace JALTEVIK.Integration
{
    public class MessageHolder : GenericComplexHolder<Enum, Type, string>
    {
        private MessageHolder() : base(false)
        { }
        public static readonly MessageHolder Instance = new MessageHolder();

        public void Clear()
        {
            _collection.Clear();
        }

        public void AddMessage(Type type, string message)
        {
            // Type messages all share the outer key default(MessageError) and are told apart by
            // the Type.
            SetValue(default(MessageEnum.MessageError), type, message);
        }

        public void AddMessage(Enum code, string message)
        {
            SetValue(code, typeof(object), message);
        }

        public string GetMessage(Enum code)
        {
            return GetValue(code, typeof(object));
        }

        public string GetMessage(int code)
        {
            // The int is turned back into a MessageError through its decimal string. Enum.Parse
            // accepts a number that names no member, so for example code 9999 becomes an unnamed
            // MessageError value rather than failing here.
            return GetValue(((MessageEnum.MessageError)Enum.Parse(typeof(MessageEnum.MessageError), code.ToString())), typeof(object));
        }

        public string GetMessage(Type type)
        {
            return GetValue(default(MessageEnum.MessageError), type);
        }
        /// <summary>
        /// Exposes the holder's own nested collection for enumeration.
        /// </summary>
        public IEnumerable<KeyValuePair<Enum, Dictionary<Type, string>>> EnumerableCollection
        {
            get { return _collection; }
        }
    }
}
