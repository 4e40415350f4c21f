/// <summary>
/// Supplies the Russian text for the ILocalization contract. Each read-only property returns one
/// fixed string literal, so a read has no side effects, needs no setup and gives the same text
/// every time. Callers reach a text by property name, not by position, which is why the numbered
/// names are neither contiguous nor in order: String233 sits after String8, String201 comes before
/// String200, and String234 is near the end. Most values are display text for menus, dialogs,
/// equipment cards, mission briefings, results and help screens. A few are slash-separated paths,
/// and several are fragments with leading or trailing spaces that are meant to be joined with other
/// text.
/// </summary>
public class RuLocalization: ILocalization
{
  /// <summary>
  /// Every getter only returns a literal. C# interns identical literals, so repeated reads hand
  /// back the same string instance and allocate nothing. A property can therefore be read every
  /// frame or every time a text is rebuilt without extra cost.
  /// </summary>
  public string String1 {
    get { 
      return "Выйти из боя";
    }
  }
  /// <summary>
  /// String2 through String5 form one confirmation dialog: the question, the caption, the accept
  /// label and the cancel label. Keep their wording consistent when editing any one of them.
  /// </summary>
  public string String2 {
    get { 
      return "Вы уверены?";
    }
  }
  public string String3 {
    get { 
      return "Подтверждение";
    }
  }
  public string String4 {
    get { 
      return "Да";
    }
  }
  public string String5 {
    get { 
      return "Отмена";
    }
  }
  public string String6 {
    get { 
      return "Настройки";
    }
  }
  /// <summary>
  /// String7, String8, String233 and String234 are settings toggles. Each ends with a parenthetical
  /// note about performance, so a caller can show them as-is without adding its own note.
  /// </summary>
  public string String7 {
    get { 
      return "Камера прицела (увеличивает производительность)";
    }
  }
  public string String8 {
    get { 
      return "Рисовать детали (увеличивает производительность)";
    }
  }
  /// <summary>
  /// Declared out of numeric order, between String8 and String9, next to the other performance
  /// toggles. Because lookup is by name, its place in the class has no effect on behaviour.
  /// </summary>
  public string String233 {
    get {
      return "Рисовать тени  (увеличивает производительность)";
    }
  }
  public string String9 {
    get { 
      return "Качество графики";
    }
  }
  /// <summary>
  /// String10 is the heading of the ballistic table. String11 and String13 to String17 are its
  /// captions: zero, distance in metres, then drop, wind at 5 m/s, lead at 5 km/h and drift, each
  /// in centimetres with clicks in parentheses.
  /// </summary>
  public string String10 {
    get { 
      return "Баллистическая таблица";
    }
  }
  public string String11 {
    get { 
      return "В ноль";
    }
  }
  /// <summary>
  /// Ends with a space, unlike String102, which holds the same word without one. String12 can take
  /// a value directly after it; swapping the two would change the spacing of the joined text.
  /// </summary>
  public string String12 {
    get { 
      return "Патрон ";
    }
  }
  public string String13 {
    get { 
      return "Дистанция, м";
    }
  }
  public string String14 {
    get { 
      return "Падение, cм(клик)";
    }
  }
  public string String15 {
    get { 
      return "Ветер 5м/c, cм(клик)";
    }
  }
  public string String16 {
    get { 
      return "Упреждение 5км/ч, cм(клик)";
    }
  }
  public string String17 {
    get { 
      return "Деривация, cм(клик)";
    }
  }
  public string String18 {
    get { 
      return "Закрыть";
    }
  }
  public string String19 {
    get { 
      return "Включить ветер";
    }
  }
  /// <summary>
  /// String20, String21, String200, String201 and String202 name the range positions. Positions 1
  /// and 2 list target heights, and positions 3 to 5 list distances of 50, 100 and 300 metres. The
  /// names are out of sequence (String201 precedes String200, and String202 is far below), so
  /// always look them up by name.
  /// </summary>
  public string String20 {
    get { 
      return "Позиция 1 (1.5м мишени: СВ-98)";
    }
  }
  public string String201 {
    get {
      return "Позиция 4 (дистанция 100 метров)";
    }
  }
  public string String200 {
    get { 
      return "Позиция 3 (дистанция 50 метров)";
    }
  }
  public string String21 {
    get { 
      return "Позиция 2 (1.7м мишени: СВД, ВСС, ВСК, СВУ)";
    }
  }
  /// <summary>
  /// Shown when the weather station is not owned. It refers the player to the shop, so it pairs
  /// with the purchase texts String36 and String37.
  /// </summary>
  public string String22 {
    get { 
      return "Нет погодной станции. Для приобретения зайдите в магазин.";
    }
  }
  public string String23 {
    get { 
      return "Исследовать";
    }
  }
  public string String24 {
    get { 
      return "Хотите начать новое исследование?";
    }
  }
  public string String25 {
    get { 
      return "Информация";
    }
  }
  /// <summary>
  /// String26 to String32, String43 and String64 are short weapon names. The long descriptions
  /// follow one pattern: cartridge, scope and magnification, reticle, click value, effective range,
  /// magazine, dispersion in MOA, and a zero distance where one is stated.
  /// </summary>
  public string String26 {
    get { 
      return "ВСК-94";
    }
  }
  public string String27 {
    get { 
      return "СВД";
    }
  }
  public string String28 {
    get { 
      return "СВУ (ОЦ-03)";
    }
  }
  public string String29 {
    get { 
      return "ВССК (Выхлоп)";
    }
  }
  public string String30 {
    get { 
      return "СВ-98";
    }
  }
  public string String31 {
    get { 
      return "М110 SASS";
    }
  }
  public string String32 {
    get { 
      return "ВСС (Винторез)";
    }
  }
  /// <summary>
  /// Describes elevation in metres rather than angles. Three clicks of 100 m cover 300 m, and each
  /// further click adds 50 m, so two more clicks add 100 m. String152 repeats the same click rule.
  /// </summary>
  public string String33 {
    get { 
      return "Снайперская винтовка Драгунова. Патрон - 7.62х54мм (7Н1), прицел - ПСО-1 с кратностью 4x, сетка ПСО с дальномером, вертикальные поправки в метрах (первые три клика в сотнях метров, далее каждый клик 50 метров), клик горизонтальной поправки - 1 тысячная дистанции, эффективная дальность - 700-800 метров, магазин - 10 патронов, кучность - 1.04 MOA.";
    }
  }
  public string String34 {
    get { 
      return "Снайперская винтовка М110 SASS. Патрон - 7.62х51мм (M118LR), прицел - Leupold Mark 4 3.5-10X LR/T с изменяемой кртаностью 3.5-10Х, прицельная сетка Mil-Dot (расположена в первой фокальной плоскости), клик вертикальной и горизонтальной поправки 1/4 MOA, эффективная дальность - 700-800 метров, магазин - 20 патронов, кучность - 1.27 MOA.";
    }
  }
  /// <summary>
  /// Ties automatic elevation to magnification: 3x gives 300 m and 7x gives 700 m. This is the same
  /// rule String163 states as magnification times 100. String44 repeats it.
  /// </summary>
  public string String35 {
    get { 
      return "Снайперская винтовка СВ-98. Патрон - 7.62х54мм (7Н1), прицел - 1п69(Гиперион) с изменяемой кртаностью 3-10Х, сетка с дальномером (расположена в первой фокальной плоскости), отключаемый автоматический ввод поправок в соответствии с кратностью(3x - 300 метров, 7x - 700 метров и т.д.), клик вертикальной и горизонтальной поправки 0.25 тысячных дистанции, эффективная дальность - 1000м, магазин - 10 патронов, кучность - 0.7 MOA, пристреляна в ноль на 300 метров.";
    }
  }
  public string String36 {
    get { 
      return "Купить";
    }
  }
  public string String37 {
    get { 
      return "Вы будете переправлены на страницу подтверждения покупки. Продолжить?";
    }
  }
  /// <summary>
  /// The binocular card states a two-kilometre limit. String78 is the variant that also measures
  /// speed, and it keeps the same limit.
  /// </summary>
  public string String38 {
    get { 
      return "Бинокль с дальномером, кратность 8х12.  Позволяет определять дальность объектов, находящихся на расстоянии не более двух километров.";
    }
  }
  public string String39 {
    get { 
      return "Шквал-M";
    }
  }
  public string String40 {
    get { 
      return "Шквал-MK";
    }
  }
  public string String41 {
    get { 
      return "Погодная станция. Показывает скорость ветра, относительную влажность, атмосферное давление и температуру. Для определения направления ветра следует вращать станцию до максимальных отрицательных или положительных значений. Отрицательное значение ветра сигнализирует, что ветер дует в лицо.";
    }
  }
  /// <summary>
  /// The \" escapes put literal quote marks inside the text around the station name. String72,
  /// String73, String76, String84 and String85 use the same escape for their bonus names.
  /// </summary>
  public string String42 {
    get { 
      return "Погодная станция со встроенным баллистическим калькулятором. При включенном первом режиме показывает скорость ветра, относительную влажность, атмосферное давление и температуру, аналогично погодной станции \"Шквал\". При включенном втором режиме, позволяет на введенном расстоянии подсчитать поправки в кликах для текущего оружия, при этом считается, что параметры ветра уже введены для того направления стрельбы, в сторону которого вытянута рука с калькулятором.";
    }
  }
  public string String43 {
    get { 
      return "СВ-98-338";
    }
  }
  public string String44 {
    get { 
      return "Снайперская винтовка СВ-98-338. Патрон - 8,6х70мм(СЦ-152), прицел - 1п69(Гиперион) с изменяемой кртаностью 3-10Х, сетка с дальномером (расположена в первой фокальной плоскости), отключаемый автоматический ввод поправок в соответствии с кратностью(3x - 300 метров, 7x - 700 метров и т.д.), клик вертикальной и горизонтальной поправки 0.25 тысячных дистанции, эффективная дальность - 1300 метров, магазин - 5 патронов, кучность - 0.6 MOA, пристреляна в ноль на 300 метров.";
    }
  }
  public string String45 {
    get { 
      return "Бой";
    }
  }
  public string String46 {
    get { 
      return "Экипировка";
    }
  }
  /// <summary>
  /// String47 and String48 return slash-separated paths, not display text. Only String48's path
  /// contains a language marker, so editing either value changes the path its consumer receives
  /// rather than any visible wording.
  /// </summary>
  public string String47 {
    get { 
      return "Textures/Weapons2Text";
    }
  }
  public string String48 {
    get { 
      return "Textures/AmmunitionRuText";
    }
  }
  public string String49 {
    get { 
      return "Исследования и магазин";
    }
  }
  /// <summary>
  /// Both status words start in lowercase, unlike the captions around them. They read as words
  /// inside a line of text, not as headings.
  /// </summary>
  public string String50 {
    get { 
      return "исследовано";
    }
  }
  public string String51 {
    get { 
      return "не исследовано";
    }
  }
  public string String52 {
    get { 
      return "Бинокль";
    }
  }
  public string String53 {
    get { 
      return "Метеостанция";
    }
  }
  public string String54 {
    get { 
      return "Оружие";
    }
  }
  /// <summary>
  /// String55 to String61 are stat captions for the equipment cards. String62 and String63 are bare
  /// unit words with no leading space, unlike String194 and String195.
  /// </summary>
  public string String55 {
    get { 
      return "Калибр";
    }
  }
  public string String56 {
    get { 
      return "Дальность";
    }
  }
  public string String57 {
    get { 
      return "Кучность";
    }
  }
  public string String58 {
    get { 
      return "Вес";
    }
  }
  public string String59 {
    get { 
      return "Mагазин(ёмк.)";
    }
  }
  public string String60 {
    get { 
      return "Патроны(кол.)";
    }
  }
  public string String61 {
    get { 
      return "Бонус к исследованию";
    }
  }
  public string String62 {
    get { 
      return "кг";
    }
  }
  public string String63 {
    get { 
      return "мм";
    }
  }
  public string String64 {
    get { 
      return "AWM";
    }
  }
  public string String65 {
    get { 
      return "Снайперская винтовка Arctic Warfare Magnum. Патрон - 8,6х70мм(.338LM), прицел - Leupold Mark 4 LR/T фиксированной кратности 10x, сетка Mil-DOT, клик вертикальной и горизонтальной поправки 1/4 MOA, эффективная дальность - 1300 метров, магазин - 5 патронов, кучность - 0.6 MOA, пристреляна в ноль на 300 метров.";
    }
  }
  public string String66 {
    get { 
      return "Клики";
    }
  }
  /// <summary>
  /// String67 to String76 make up the results screen: failure and success headings, the time-limit
  /// and wounded reasons, then score lines for hits, bonuses, mission completion and the total.
  /// </summary>
  public string String67 {
    get { 
      return "Миссия провалена";
    }
  }
  public string String68 {
    get { 
      return "Миссия выполнена";
    }
  }
  public string String69 {
    get { 
      return "Истекло время, отведенное на выполнение миссии";
    }
  }
  public string String70 {
    get { 
      return "Ранение стрелка";
    }
  }
  public string String71 {
    get { 
      return "Попадание в цель";
    }
  }
  public string String72 {
    get { 
      return "Бонус \"Выстрел в голову\"";
    }
  }
  public string String73 {
    get { 
      return "Бонус \"Все в голову\"";
    }
  }
  public string String74 {
    get { 
      return "Выполнение миссии";
    }
  }
  public string String75 {
    get { 
      return "Итого";
    }
  }
  public string String76 {
    get { 
      return "Бонус \"Стремительность\"";
    }
  }
  public string String77 {
    get { 
      return "кол.";
    }
  }
  public string String78 {
    get { 
      return "Бинокль с дальномером и детектором скорости, кратность 8х20.  Позволяет определять скорость движения и дальность до объектов, находящихся на расстоянии не более двух километров.";
    }
  }
  /// <summary>
  /// String79 to String83 are reticle note paths that share one folder. String230, much further
  /// down, adds one more path to that same folder.
  /// </summary>
  public string String79 {
    get { 
      return "Textures/Reticules/NotePSO";
    }
  }
  public string String80 {
    get { 
      return "Textures/Reticules/Notesv98";
    }
  }
  public string String81 {
    get { 
      return "Textures/Reticules/NoteXM";
    }
  }
  public string String82 {
    get { 
      return "Textures/Reticules/NotePSO1-2M";
    }
  }
  public string String83 {
    get { 
      return "Textures/Reticules/NotesvVSSK";
    }
  }
  /// <summary>
  /// Continues the bonus labels from String72 to String76, using the same escaped-quote form.
  /// </summary>
  public string String84 {
    get { 
      return "Бонус \"Экономный расход боеприпасов\"";
    }
  }
  public string String85 {
    get { 
      return "Бонус \"Каждая пуля в голову)\"";
    }
  }
  /// <summary>
  /// String86 to String95 are captions for the player statistics screen, covering totals, win rate,
  /// accuracy and average battle time.
  /// </summary>
  public string String86 {
    get { 
      return "Общее количество опыта";
    }
  }
  public string String87 {
    get { 
      return "Всего боев";
    }
  }
  public string String88 {
    get { 
      return "Побед";
    }
  }
  public string String89 {
    get { 
      return "Целей уничтожено";
    }
  }
  public string String90 {
    get { 
      return "Время в боях";
    }
  }
  public string String91 {
    get { 
      return "Сделано выстрелов";
    }
  }
  public string String92 {
    get { 
      return "Выстрелов в голову";
    }
  }
  public string String93 {
    get { 
      return "Процент побед";
    }
  }
  public string String94 {
    get { 
      return "Точность";
    }
  }
  public string String95 {
    get { 
      return "Среднее время в бою";
    }
  }
  /// <summary>
  /// String96 and String97 are further failure reasons, next to String69 and String70. String99 is
  /// the success counterpart of String96.
  /// </summary>
  public string String96 {
    get { 
      return "Не выполнена задача миссии";
    }
  }
  public string String97 {
    get { 
      return "Кончились патроны";
    }
  }
  /// <summary>
  /// String98, String100 and String101 are lowercase or bare fragments. They carry no spacing of
  /// their own, so the text they are joined with must supply any separating spaces.
  /// </summary>
  public string String98 {
    get { 
      return "патронов";
    }
  }
  public string String99 {
    get { 
      return "Задача миссии выполнена";
    }
  }
  public string String100 {
    get { 
      return "очков опыта";
    }
  }
  public string String101 {
    get { 
      return "Получено";
    }
  }
  public string String102 {
    get { 
      return "Патрон";
    }
  }
  public string String103 {
    get { 
      return "Патрон подходит для следующих типов оружия:";
    }
  }
  /// <summary>
  /// String104 is an abbreviated count word, like String77. Both are short suffixes rather than
  /// full captions.
  /// </summary>
  public string String104 {
    get { 
      return "шт.";
    }
  }
  public string String105 {
    get { 
      return "Покупка завершена успешно";
    }
  }
  public string String106 {
    get { 
      return "Показывать кнопки оружия и снаряжения";
    }
  }
  public string String107 {
    get { 
      return "Использовать трассирующие патроны (уменьшает опыт)";
    }
  }
  /// <summary>
  /// String108 to String113 are scope designations that also appear inside the weapon descriptions.
  /// Changing one here without changing the matching description makes the card text and the label
  /// disagree.
  /// </summary>
  public string String108 {
    get { 
      return "ПСО-1";
    }
  }
  public string String109 {
    get { 
      return "ПСО-1-M2-1";
    }
  }
  public string String110 {
    get { 
      return "Leupold Mark 4 LR/T";
    }
  }
  public string String111 {
    get { 
      return "Leupold Mark 4 3.5-10X LR/T";
    }
  }
  public string String112 {
    get { 
      return "1П69";
    }
  }
  public string String113 {
    get { 
      return "ПКС-07-01";
    }
  }
  /// <summary>
  /// String114 to String128 and String197, String205 and String207 are mission names. String129 to
  /// String143 are briefings, but the shooting-range briefing comes first as String129 while its
  /// name is String118, so names and briefings do not pair by a fixed offset.
  /// </summary>
  public string String114 {
    get { 
      return "Старый тракт";
    }
  }
  public string String115 {
    get { 
      return "Засада на тракте";
    }
  }
  public string String116 {
    get { 
      return "Бой в горах";
    }
  }
  public string String117 {
    get { 
      return "Оборона перевала";
    }
  }
  public string String118 {
    get { 
      return "Стрельбище";
    }
  }
  public string String119 {
    get { 
      return "Бой в руинах";
    }
  }
  public string String120 {
    get { 
      return "Опорный пункт";
    }
  }
  public string String121 {
    get { 
      return "Атака на поселок";
    }
  }
  public string String122 {
    get { 
      return "Окружение";
    }
  }
  public string String123 {
    get { 
      return "Блокпост";
    }
  }
  public string String124 {
    get { 
      return "Заброшенный поселок";
    }
  }
  public string String125 {
    get { 
      return "База противника";
    }
  }
  public string String126 {
    get { 
      return "Каньон";
    }
  }
  public string String127 {
    get { 
      return "Бой за деревню";
    }
  }
  public string String128 {
    get { 
      return "Бой за высоту";
    }
  }
  /// <summary>
  /// The range briefing lists targets of 0.75, 1.5 and 1.7 metres and a maximum distance of 1500
  /// metres. The 1.5 m and 1.7 m heights match the target heights named in String20 and String21.
  /// </summary>
  public string String129 {
    get { 
      return "Стрельбище. Опыт не дается. Можно попрактиковаться в стрельбе на разные дистанции. Мишени: 0.75м, 1.5м и 1.7м. Максимальная дальность до мишеней 1500м. Опционально включается ветер.";
    }
  }
  public string String130 {
    get { 
      return "Противник удерживает позиции на господствующей высоте, контролируя старую дорогу. Все подходы заминированы. Уничтожьте все цели, которые сможете обнаружить.";
    }
  }
  public string String131 {
    get { 
      return "Противник уверенно чувствует себя на этой территории, и контролирует ее постоянным патрулированием. Подходы заминированы. Постарайтесь ликвидировать один из патрулей противника.";
    }
  }
  public string String132 {
    get { 
      return "Противник пытается отбить высоты, позволяющие контролировать перевал. Необходимо оказать поддержку нашим подразделениям. Стрельба осложнена горными условиями и сильным ветром.";
    }
  }
  public string String133 {
    get { 
      return "Противник часто беспокоит огнем снайперов, используя труднодоступные высоты возле перевала. Необходимо  уничтожить снайпера. Стрельба осложнена горными условиями и большой дальностью.";
    }
  }
  public string String134 {
    get { 
      return "Противник ведет активные боевые действия, пытаясь вытеснить наши силы из квартала. Этого допустить нельзя. Необходимо уничтожить все цели на своем участке обороны.";
    }
  }
  public string String135 {
    get { 
      return "Противник удерживает оборону в разрушенном здании. Необходимо обнаружить и уничтожить все огневые точки противника. Не допустите подхода к противнику подкрепления.";
    }
  }
  public string String136 {
    get { 
      return "Противник удерживает оборону в поселке. Компенсирует малые силы скрытыми огневыми точками и использованием снайперов. Уничтожьте все силы на этом направлении.";
    }
  }
  public string String137 {
    get { 
      return "Противник в окружении. В этом квартале города замечен противник силами до отделения. Ваша задача зачистить квартал, но будьте осторожны, внимательно следите за окнами.";
    }
  }
  public string String138 {
    get { 
      return "Сторожевое охранение противника. В глубине обороны врага находится одна из тыловых баз. Проникнуть туда можете только вы. Необходимо уничтожить охранение противника.";
    }
  }
  public string String139 {
    get { 
      return "В районе поселка проявляют активность снайперы противника. Ваша задача не дать себя обнаружить, и уничтожить всех снайперов противника.";
    }
  }
  public string String140 {
    get { 
      return "Свободная охота. Блокпост находится в глубине обороны противника. Необходимо потревожить противника, уничтожив любую обнаруженную цель на свое усмотрение.";
    }
  }
  public string String141 {
    get { 
      return "Противник использует каньон для скрытного перемещения сил. Оборона каньона осуществляется скрытным охранением. Ваша задача обнаружить и уничтожить все дозоры и секреты противника.";
    }
  }
  public string String142 {
    get { 
      return "Противник не оставляет попыток захватить деревню, от которой остались только руины. Не допустите захвата, поддержите наших бойцов, умело отражающих все атаки противника.";
    }
  }
  public string String143 {
    get { 
      return "Стратегическая высота. Противник не оставляет попыток занять высоту и установить контроль над этой территорией. Не дайте возможность противнику приблизиться к нашей линии обороны.";
    }
  }
  /// <summary>
  /// String144 is the stem that String145 to String150 extend. Each of those begins with a space,
  /// which keeps the words separate when one is appended directly after the stem.
  /// </summary>
  public string String144 {
    get { 
      return "Патрон калибра";
    }
  }
  public string String145 {
    get { 
      return " снайперский 7Н1";
    }
  }
  public string String146 {
    get { 
      return " снайперский M118LR";
    }
  }
  public string String147 {
    get { 
      return " снайперский Lapua Magnum";
    }
  }
  public string String148 {
    get { 
      return " снайперский СП-5";
    }
  }
  public string String149 {
    get { 
      return " снайперский СЦ-130";
    }
  }
  public string String150 {
    get { 
      return " снайперский СЦ-152";
    }
  }
  /// <summary>
  /// Ends with a colon and a space, so a stock count can be appended directly. The quantity of 100
  /// is fixed inside the text itself.
  /// </summary>
  public string String151 {
    get { 
      return "Вы можете купить 100 патронов. В наличие(на складе): ";
    }
  }
  public string String152 {
    get { 
      return "Самозарядная снайперская винтовка компоновки булл-пап с глушителем СВУ. Патрон - 7.62х54 мм (7Н1), прицел - ПСО-1 с кратностью 4x, сетка ПСО с дальномером, вертикальные поправки в метрах (первые три клика в сотнях метров, далее каждый клик 50 метров), клик горизонтальной поправки - 1 тысячная дистанции, эффективная дальность - 700-800 метров, магазин - 10 патронов, кучность - 1.2 MOA.";
    }
  }
  /// <summary>
  /// Gives different click values on the two axes: 0.25 thousandths horizontally and 0.3
  /// vertically. It also zeroes at 100 metres, where the other rifles with a stated zero (apart
  /// from String188) zero at 300.
  /// </summary>
  public string String153 {
    get { 
      return "Винтовка снайперская специальная крупнокалиберная ВССК (Выхлоп), оснащенная глушителем. Патрон - 12,7×55 мм (СЦ-130) обладает повышенной бронепробиваемостью (способен поражать защищенную цель), прицел - ПКС-07-01 с кратностью 7x, цена деления прицельной сетки одна тысячная дистанции, клик горизонтальной поправки - 0.25 тысячных дистанции, клик вертикально поправки - 0.3 тысячных дистанции, эффективная дальность - 600 метров, магазин - 5 патронов, кучность - 0.86 MOA, пристреляна в ноль на 100 метров.";
    }
  }
  /// <summary>
  /// String154 and String155 share cartridge, scope, the 25 m click and the ranges. They differ in
  /// the opening name, the magazine (20 against 10) and the dispersion (3.44 against 2.58 MOA).
  /// </summary>
  public string String154 {
    get { 
      return "Войсковой снайперский комплекс ВСК-94, бесшумная. Патрон - 9×39 мм (СП-5), прицел - ПСО-1-M2-1 с кратностью 4x, сетка ПСО с дальномером, вертикальные поправки в метрах (каждый клик - 25 метров), клик горизонтальной поправки - 1 тысячная дистанции, эффективная дальность - 250 метров, прицельная дальность - 400 метров, магазин - 20 патронов, кучность - 3.44 MOA.";
    }
  }
  public string String155 {
    get { 
      return "Винтовка снайперская специальная ВСС (Винторез), бесшумная. Патрон - 9×39 мм (СП-5), прицел - ПСО-1-M2-1 с кратностью 4x, сетка ПСО с дальномером, вертикальные поправки в метрах (каждый клик - 25 метров), клик горизонтальной поправки - 1 тысячная дистанции, эффективная дальность - 250 метров, прицельная дальность - 400 метров, магазин - 10 патронов, кучность - 2.58 MOA.";
    }
  }
  /// <summary>
  /// String156 to String158 are binocular model names. String39, String40 and String182 are the
  /// weather-station names.
  /// </summary>
  public string String156 {
    get { 
      return "БИ7";
    }
  }
  public string String157 {
    get { 
      return "БИ8-Д";
    }
  }
  public string String158 {
    get { 
      return "БИ8-Д-С";
    }
  }
  /// <summary>
  /// String159 to String171 are the control help captions. Each one explains a single button or
  /// gesture of the battle screen.
  /// </summary>
  public string String159 {
    get { 
      return "Управление";
    }
  }
  public string String160 {
    get { 
      return "Управление движением персонажа. Левый контрол управляет движением вперед-назад, вправо-влево. Правый контрол управляет поворотом.";
    }
  }
  public string String161 {
    get { 
      return "Огонь - для оружия, определить дистанцию - для некоторых видов биноклей.";
    }
  }
  public string String162 {
    get { 
      return "Кратность прицела. Только для оружия с изменяемой кратностью прицела.";
    }
  }
  /// <summary>
  /// The text states the rule as magnification times 100. For example, 3x gives 300 m and 7.5x
  /// gives 750 m, which matches the examples in String35 and String44.
  /// </summary>
  public string String163 {
    get { 
      return "Включение автопоправок по вертикали. При включении(красная метка), поправки по вертикали вводятся соответсвнно кратности умноженной на 100(3х = 300м, 7.5х = 750м).";
    }
  }
  public string String164 {
    get { 
      return "Включение - отключение автоматической стрельбы. Только для автоматов. Одна точка - стрельба одиночными, две точки - стрельба автоматическая.";
    }
  }
  public string String165 {
    get { 
      return "Дополнительное меню. Включает кнопки: переключения режимов, настроек, баллистическую таблицу полета пули, выхода из боя.";
    }
  }
  public string String166 {
    get { 
      return "Прицеливания для режима оружия. Приближение для режимов бинокля и метеостанции.";
    }
  }
  public string String167 {
    get { 
      return "Режим оружия, бинокля или метеостанции.";
    }
  }
  public string String168 {
    get { 
      return "Режим стоя или с колена.";
    }
  }
  public string String169 {
    get { 
      return "Баллистическая таблица траектории полета пули.";
    }
  }
  public string String170 {
    get { 
      return "Показывать или скрывать маховики вертикальной и горизонтальной поправок.";
    }
  }
  public string String171 {
    get { 
      return "Подсветка прицельной сетки.";
    }
  }
  public string String172 {
    get { 
      return "Об игре";
    }
  }
  public string String173 {
    get { 
      return "Игра - сложный симулятор стрельбы, разработана Иваном Петровым. ";
    }
  }
  public string String174 {
    get { 
      return "По всем возникшим вопросам обращаться по адресу support@game.example.";
    }
  }
  public string String175 {
    get { 
      return "Помощь и справки по игре можно найти на страницах группы: https://community.example/game.";
    }
  }
  public string String176 {
    get { 
      return "Иван Петров © 2017";
    }
  }
  /// <summary>
  /// Holds the same words as String9 but adds a trailing colon and space, so this variant serves as
  /// a prefix for a value while String9 stands alone.
  /// </summary>
  public string String177 {
    get { 
      return "Качество графики: ";
    }
  }
  public string String178 {
    get { 
      return "Руководство";
    }
  }
  public string String179 {
    get { 
      return "Управление маховиками вертикальной и горизонтальной поправок. Для изменения значения необходимо проводить пальцем влево-вправо и вверх-вниз соотоветсвенно.";
    }
  }
  /// <summary>
  /// Relates click units to distance. One thousandth is 10 cm at 100 m, and it scales linearly,
  /// giving 5 cm at 50 m and 2.5 cm at 25 m. It also gives one thousandth as about 3.44 MOA.
  /// </summary>
  public string String180 {
    get { 
      return "Цена клика поправочных маховиков прицела по вертикали и горизонтали. Если не указаны метры, то это означает угловую величину на которую отклоняется прицел при переводе барабанчика на один щелчок или клик. Величина этого угла выражается либо в MOA, либо в тысячных дистанции, либо в МИЛах. 1 тысячная дистанции ≈ 1 милирадиану ≈ 3.44 MOA, 1 тысячная дистанции = 10 см на далности 100 метров или 5 см на на далности 50 метров или 2.5 см на на далности 25 метров. Если указаны метры, то достаточно считать, что клик - означает угловую величину, на которую отклоняется прицел для поражения цели на этом расстоянии.";
    }
  }
  /// <summary>
  /// The figure for 800 m follows from the one for 100 m. Multiplying 2.9089 cm by 8 gives about
  /// 23.27 cm, which the text rounds to 23.3.
  /// </summary>
  public string String181 {
    get { 
      return "Кучность(рассеивание) - показатель качества оружия. Это некое совокупное расстояние между каждым последующим попаданием в мишень. Чем оно меньше, тем соответственно выше кучность стрельбы, тем точнее стреляет винтовка. На ста метрах 1 MOA = 2,9089 см или 23.3 см на расстоянии 800 метров. 1 МОА - кучность при которой имеется высокая вероятность поразить человека на расстоянии 800 метров.";
    }
  }
  public string String182 {
    get { 
      return "Шквал-В";
    }
  }
  public string String183 {
    get { 
      return "Тренировка";
    }
  }
  public string String184 {
    get { 
      return "Тренировка в определении расстояния с помощью дальномера сетки прицела или сетки семикратного бинокля.";
    }
  }
  /// <summary>
  /// String185 and String186 name the arcade and realistic battle modes. String183 and String184
  /// name and describe the training mode.
  /// </summary>
  public string String185 {
    get { 
      return "Аркада";
    }
  }
  public string String186 {
    get { 
      return "Реалистичные бои";
    }
  }
  public string String187 {
    get { 
      return "M40A5";
    }
  }
  public string String188 {
    get { 
      return "Снайперская винтовка M40A5. Патрон - 7.62х51мм (M118LR), прицел - Leupold Mark 4 LR/T фиксированной кратности 10x, сетка Mil-DOT, клик вертикальной и горизонтальной поправки 1/4 MOA, эффективная дальность - 800 метров, магазин - 5 патронов, кучность - 1.0 MOA, пристреляна в ноль на 100 метров.";
    }
  }
  public string String189 {
    get { 
      return "Количество патронов этого калибра на складе (патроны могут подходить и к другим винтовкам). Даже при отсутствии патронов на складе при выполнении миссии выделяется достаточное количество патронов для успешного ее прохождения.";
    }
  }
  public string String190 {
    get { 
      return "Не хотите оставить отзыв об игре?";
    }
  }
  public string String191 {
    get { 
      return "Отложить";
    }
  }
  /// <summary>
  /// String192 and String193 end with a colon and a space, and String194 and String195 begin with a
  /// space. As a result, prefix + number + unit reads as, for example, "Дальность: " + "850" + "
  /// м".
  /// </summary>
  public string String192 {
    get { 
      return "Дальность: ";
    }
  }
  public string String193 {
    get { 
      return "Скорость: ";
    }
  }
  public string String194 {
    get { 
      return " м";
    }
  }
  public string String195 {
    get { 
      return " км/ч";
    }
  }
  public string String196 {
    get { 
      return "Автоматическое выравние по вертикали при движении";
    }
  }
  public string String197 {
    get { 
      return "Охота в лесу";
    }
  }
  public string String198 {
    get { 
      return "Хотя на этом направлении противник не ожидает наступления, но здесь наверняка есть секреты и дозоры противника. Необходимо их обнаружить и уничтожить.";
    }
  }
  /// <summary>
  /// A settings toggle that notes two effects in one parenthetical: reduced experience and improved
  /// performance, like String107 before it.
  /// </summary>
  public string String199 {
    get { 
      return "Показывать маркеры целей (уменьшает опыт, увеличивает производительность)";
    }
  }
  /// <summary>
  /// Position 5 is declared apart from String200 and String201 but continues their distance series
  /// with 300 metres.
  /// </summary>
  public string String202 {
    get { 
      return "Позиция 5 (дистанция 300 метров)";
    }
  }
  /// <summary>
  /// String203 and String204 are joystick behaviour toggles placed among the later settings texts,
  /// not next to String106.
  /// </summary>
  public string String203 {
    get { 
      return "Джойстик движения работает от центра кнопки";
    }
  }
  public string String204 {
    get { 
      return "Джойстик вращения не учитывает начальную позицию нажатия";
    }
  }
  public string String205 {
    get { 
      return "Поиск у реки";
    }
  }
  public string String206 {
    get { 
      return "Противник стягивает силы к реке, там было замечено скопление врага. Необходимо найти и уинчтожить все патрули и дозоры противника.";
    }
  }
  public string String207 {
    get { 
      return "Горное озеро";
    }
  }
  public string String208 {
    get { 
      return "На противоположном берегу озера находится блокпост противника. Постарайтесь уничтожить одного из вражеских солдат.";
    }
  }
  public string String209 {
    get { 
      return "Дальность до цели";
    }
  }
  public string String210 {
    get { 
      return "Количество очков";
    }
  }
  public string String211 {
    get { 
      return "Цель: грудная фигура с кругами.";
    }
  }
  public string String212 {
    get { 
      return "Упражнение выполнено неудачно.";
    }
  }
  public string String213 {
    get { 
      return "Все упражнения выполнены успешно.";
    }
  }
  public string String214 {
    get { 
      return "Упражнения по стрельбе";
    }
  }
  /// <summary>
  /// String215 and String216 end with a colon but no space, unlike String192. Any value placed
  /// after them needs its own leading space.
  /// </summary>
  public string String215 {
    get { 
      return "Дальность отрисовки травы:";
    }
  }
  public string String216 {
    get { 
      return "Дальность отрисовки деревьев:";
    }
  }
  /// <summary>
  /// String217 to String220 and String231 and String232 are network-game texts: the mode caption,
  /// the hit caption, the win and loss headings, and the connection states.
  /// </summary>
  public string String217 {
    get { 
      return "Сетевая игра (альфа тест)";
    }
  }
  public string String218 {
    get { 
      return "Попадание в цель (сетевая игра):";
    }
  }
  public string String219 {
    get { 
      return "Победа!";
    }
  }
  public string String220 {
    get { 
      return "Поражение!";
    }
  }
  /// <summary>
  /// The scope name reused verbatim inside String225 to String227.
  /// </summary>
  public string String221 {
    get { 
      return "Дедал DH 5-20x56";
    }
  }
  /// <summary>
  /// String222 to String224 are short names for three variants of one rifle. String235 and
  /// String236 give longer names for two of those three.
  /// </summary>
  public string String222 {
    get { 
      return "T5000.338LM";
    }
  }
  public string String223 {
    get { 
      return "T5000.308W";
    }
  }
  public string String224 {
    get { 
      return "T5000.300WM";
    }
  }
  /// <summary>
  /// String225 to String227 share the scope, click value, dispersion and zero. They differ only in
  /// cartridge, effective range (1500, 1000 or 1200 metres) and magazine (5 or 10).
  /// </summary>
  public string String225 {
    get { 
      return "Снайперская винтовка ORSIS T-5000. Патрон -  8,6х70мм (.338LM), прицел - Дедал DH 5-20x56 с изменяемой кратностью 5-20x, сетка Mil-DOT, клик вертикальной и горизонтальной поправки 1/3 MOA, эффективная дальность - 1500 метров, магазин - 5 патронов, кучность - 0.3 MOA, пристреляна в ноль на 300 метров.";
    }
  }
  public string String226 {
    get { 
      return "Снайперская винтовка ORSIS T-5000. Патрон -  7.62х51мм (M118LR), прицел - Дедал DH 5-20x56 с изменяемой кратностью 5-20x, сетка Mil-DOT, клик вертикальной и горизонтальной поправки 1/3 MOA, эффективная дальность - 1000 метров, магазин - 10 патронов, кучность - 0.3 MOA, пристреляна в ноль на 300 метров.";
    }
  }
  public string String227 {
    get { 
      return "Снайперская винтовка ORSIS T-5000. Патрон -  7,62×67мм (.300WM), прицел - Дедал DH 5-20x56 с изменяемой кратностью 5-20x, сетка Mil-DOT, клик вертикальной и горизонтальной поправки 1/3 MOA, эффективная дальность - 1200 метров, магазин - 5 патронов, кучность - 0.3 MOA, пристреляна в ноль на 300 метров.";
    }
  }
  public string String228 {
    get { 
      return "Исследования";
    }
  }
  /// <summary>
  /// Describes buying research points. String228 is its caption, and String23 and String24 start a
  /// new research.
  /// </summary>
  public string String229 {
    get { 
      return "Покупка очков исследования оружия. Это очки исследования, которые будут потрачены на исследование текущего оружия и(или) на новые исследования.";
    }
  }
  public string String230 {
    get { 
      return "Textures/Reticules/NoteDedal";
    }
  }
  public string String231 {
    get { 
      return "Ожидание соединения...";
    }
  }
  public string String232 {
    get { 
      return "Присоединен.";
    }
  }
  /// <summary>
  /// Another performance toggle, declared near the end rather than beside String7, String8 and
  /// String233.
  /// </summary>
  public string String234 {
    get { 
      return "Ралистичная атмосфера  (увеличивает производительность)";
    }
  }
  public string String235 {
    get { 
      return "ORSIS T-5000 .338LM";
    }
  }
  public string String236 {
    get { 
      return "ORSIS T-5000 .308W";
    }
  }
  /// <summary>
  /// The last text: the label for the hit-animation setting.
  /// </summary>
  public string String237 {
    get { 
      return "Анимация попадания";
    }
  }
}
