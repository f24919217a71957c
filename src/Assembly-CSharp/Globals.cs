using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[Serializable]
public class GameData
{
    public int currentNight; // Номер текущей ночи
    public List<string> medals; // Список полученных медалей
    public bool storyCompleted; // Завершил ли игрок сюжет
    //НЕ ЗАБУДЬ ДОБАВИТЬ СЮДА КАЖДУЮ НОВУЮ ПЕРЕМЕННУЮ СОХРАНЕНИЙ!
}

public static class Globals
{
    public static int currentNight = 1; // Номер текущей ночи
    public static List<string> medals = new List<string>(); // Список полученных медалей
    public static bool storyCompleted; // Завершил ли игрок сюжет
    public static bool storyMode;      // Запустил ли игрок сюжет
    
    public static string loseHint = "";
    public static int loseId = 0;

    public static bool isMobile; // Запускает ли игрок игру на мобилке
    
    public static string[] nameExample = new string[]     // Имена для сайдбара
    {
        "имя 1",
        "имя 2"
    };

    public static GameScriptable gamescr;
    public static void SaveData()
    {
        if (!Application.isEditor)  // Вне редактора сохраняем в основной файл, в редакторе удобнее отлаживать переменные в отдельном файле
        {
            GameData data = new GameData();

            // Проходим через все статические переменные в Globals
            foreach (FieldInfo field in typeof(Globals).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                object value = field.GetValue(null); // Получаем значение статической переменной
                string fieldName = field.Name; // Имя переменной

                // Находим соответствующее поле в GameData
                FieldInfo gameDataField = typeof(GameData).GetField(fieldName);
                if (gameDataField != null)
                {
                    gameDataField.SetValue(data, value); // Устанавливаем значение в соответствующее поле GameData
                }
            }
            
            string encryptedData = EncryptionUtils.Encrypt(JsonUtility.ToJson(data, true));

            if (encryptedData != null)
            {
                File.WriteAllText(filePath, encryptedData);
                Debug.Log("Данные успешно сохранены [" + filePath + "]");
            }
            
            else
            {
                Debug.LogError("Ошибка при шифровании данных перед сохранением.");
            }
        }
        
        if (Application.isEditor)   // Отлаживание в редакторе
        {
            GameData data = new GameData();

            // Проходим через все статические переменные в Globals
            foreach (FieldInfo field in typeof(Globals).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                object value = field.GetValue(null); // Получаем значение статической переменной
                string fieldName = field.Name; // Имя переменной

                // Находим соответствующее поле в GameData
                FieldInfo gameDataField = typeof(GameData).GetField(fieldName);
                if (gameDataField != null)
                {
                    gameDataField.SetValue(data, value); // Устанавливаем значение в соответствующее поле GameData
                }
            }
            
            string encryptedDataDev = EncryptionUtils.Encrypt(JsonUtility.ToJson(data, true));

            if (encryptedDataDev != null)
            {
                File.WriteAllText(filePathDev, encryptedDataDev);
                Debug.Log("Данные успешно сохранены [" + filePathDev + "]");
            }
            
            else
            {
                Debug.LogError("Ошибка при шифровании данных перед сохранением.");
            }
        }
    }

    public static void LoadData()
    {
        if (!Application.isEditor)  // Вне редактора загружаем основной файл, в редакторе удобнее отлаживать переменные в отдельном файле
        {
            if (File.Exists(filePath))
            {
                string encryptedData = File.ReadAllText(filePath);
                GameData data = JsonUtility.FromJson<GameData>(EncryptionUtils.Decrypt(encryptedData));

                // Проходим через все поля в GameData и присваиваем значения в статические переменные
                foreach (FieldInfo field in typeof(Globals).GetFields(BindingFlags.Static | BindingFlags.Public))
                {
                    string fieldName = field.Name; // Имя переменной

                    // Находим соответствующее поле в GameData
                    FieldInfo gameDataField = typeof(GameData).GetField(fieldName);
                    if (gameDataField != null)
                    {
                        object value = gameDataField.GetValue(data); // Получаем значение из GameData
                        field.SetValue(null, value); // Устанавливаем в статическую переменную
                    }
                }

                Debug.Log("Данные успешно загружены из " + filePath);
            }
            
            else
            {
                Debug.LogWarning("Файл сохранения не найден в " + filePath);
            }
        }
        
        if (Application.isEditor)   // Отлаживание в редакторе
        {
            if (File.Exists(filePathDev))
            {
                string encryptedData = File.ReadAllText(filePathDev);
                GameData data = JsonUtility.FromJson<GameData>(EncryptionUtils.Decrypt(encryptedData));

                // Проходим через все поля в GameData и присваиваем значения в статические переменные
                foreach (FieldInfo field in typeof(Globals).GetFields(BindingFlags.Static | BindingFlags.Public))
                {
                    string fieldName = field.Name; // Имя переменной

                    // Находим соответствующее поле в GameData
                    FieldInfo gameDataField = typeof(GameData).GetField(fieldName);
                    if (gameDataField != null)
                    {
                        object value = gameDataField.GetValue(data); // Получаем значение из GameData
                        field.SetValue(null, value); // Устанавливаем в статическую переменную
                    }
                }

                Debug.Log("Данные успешно загружены из " + filePathDev);
            }
            
            else
            {
                Debug.LogWarning("Файл сохранения не найден в " + filePathDev);
            }
        }
    }

    private static string filePath = Path.Combine(Application.persistentDataPath, "saveData.json");
    private static string filePathDev = Path.Combine(Application.persistentDataPath, "saveDataDev.json");

    public static bool IsMobile()
    {
        // Проверяем платформу устройства
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true; // Это мобильное устройство
        }
        
        return false; // Если платформа не мобильная
    }
}
