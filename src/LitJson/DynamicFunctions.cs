/*
 * Delegate and metadata types for LitJson's conversion code: exporters write an object to a
 * JsonWriter, importers turn one input value into another, and a factory builds IJsonWrapper
 * instances.
 */
using UnityEngine;
using LitJson;
using System;
using System.Reflection;
using ConsoleApplication1;

namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public delegate IJsonWrapper WrapperFactory();

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

}
