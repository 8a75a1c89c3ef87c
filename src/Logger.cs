using UnityEngine;

public class Logger : MonoBehaviour {

    /// <summary>
    /// First instance wins; later ones destroy their GameObject.
    /// </summary>
    public static Logger i;
    UnityEngine.UI.Text text;

    private void Awake()
    {
        text = GetComponent<UnityEngine.UI.Text>();

        if (i == null)        //Проверяем, была ли ранее создана ссылка на экземпляр класса "Logger".
        {
            i = this;                //Если ссылка ещё не была создана, то записываем в неё ссылку на текущий экземпляр класса.
        }
        else
        {
            Destroy(gameObject);    //Если ранее был создан экземпляр класса "Logger", то удаляем объект с текущим компонентом.
        }
    }

    public void Print(string newMessage)
    {
        // Newest message goes on top; the text is never trimmed, so it keeps growing.
        text.text = newMessage+"\n"+text.text;
    }
}
