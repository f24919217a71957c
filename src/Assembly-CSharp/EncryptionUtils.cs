using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptionUtils
{
    // Используем статическую переменную, она не будет потеряна при повторной загрузке сцены
    private static readonly string key = "PLACEHOLDER_KEY_32_BYTES_LONG_00"; // 256-битный ключ для шифрования
    private static readonly string iv = "PLACEHOLDER_IV16";  // 128-битный вектор инициализации для AES

    // Префикс для обозначения зашифрованных данных
    private const string EncryptionPrefix = "SAVE:";

    public static string Encrypt(string plainText)
    {
        using (var aes = Aes.Create())
        {
            // Преобразуем строки key и iv в байты
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);

            ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                using (StreamWriter writer = new StreamWriter(cs))
                {
                    writer.Write(plainText);
                }

                return EncryptionPrefix + Convert.ToBase64String(ms.ToArray());  // Добавляем префикс к зашифрованным данным
            }
        }
    }

    public static string Decrypt(string input)
    {
        // Проверяем, начинаются ли данные с префикса
        if (!input.StartsWith(EncryptionPrefix))
        {
            // Если префикса нет, то просто возвращаем данные, так как они не были зашифрованы
            Debug.Log("Данные не зашифрованы, выполняется загрузка как обычного JSON.");
            return input;  // Возвращаем как есть, если данные не зашифрованы
        }

        // Убираем префикс, чтобы работать с зашифрованными данными
        string encodedData = input.Substring(EncryptionPrefix.Length);

        // Расшифровываем данные
        using (var aes = Aes.Create())
        {
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);

            ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(encodedData)))
            using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(cs))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
