using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class Serialization 
{
    /// <summary>
    /// Serializes an object into byte array
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static byte[] SerializeToByteArray(object obj)
    {
        if (obj == null)
        {
            // A null object gives a null array instead of an empty stream.
            return null;
        }

        //BinaryFormatter gets to work.
        BinaryFormatter bf = new BinaryFormatter();

        //Dump serialized object into memory stream and convert it to byte array.
        using (MemoryStream ms = new MemoryStream())
        {
            bf.Serialize(ms, obj);
            // Copies the buffer while the stream is still open, before the using block disposes
            // it.
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Deserializes byte array into object T
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="byteArray"></param>
    /// <returns></returns>
    public static T Deserialize<T>(byte[] byteArray) where T : class
    {
        // Both a null and an empty array give null, since T is constrained to a class.
        if (byteArray == null || byteArray.Length == 0)
        {
            // defaults to null on non-objects
            return default(T);
        }

        //Create a stream around byteArray and declare serializer.
        using (MemoryStream memStream = new MemoryStream())
        {
            BinaryFormatter binForm = new BinaryFormatter();

            //Write the serialized object into memory stream.
            memStream.Write(byteArray, 0, byteArray.Length);

            //BinaryFormatter requires stream's position to start from the beggining.
            memStream.Seek(0, SeekOrigin.Begin);

            //Now deserialize and return the object.
            return (T)binForm.Deserialize(memStream);
        }
    }

}
