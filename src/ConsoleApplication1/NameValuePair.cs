/*
 * Pairs a field name with an untyped value so MatlabIo.saveStruct can write that value under the
 * name.
 */
using System;

namespace ConsoleApplication1
{
    public class NameValuePair
    {
        public NameValuePair(string n, Object v)
        {
            name = n;
            value = v;
        }

        public string name;
        public Object value;
    }
}
