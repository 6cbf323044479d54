<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the card data written by SmartcardData.SeralizeObject into the card page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:template name="row">
    <xsl:param name="label"/>
    <xsl:param name="value"/>
    <tr><th><xsl:value-of select="$label"/></th><td><xsl:value-of select="$value"/></td></tr>
  </xsl:template>

  <xsl:template match="/SmartcardData">
    <xsl:variable name="misc" select="MiscellaneousTextData/Item"/>
    <html>
      <head>
        <meta charset="utf-8"/>
        <title>Smartcard <xsl:value-of select="IdNumber"/></title>
        <style>body{font-family:sans-serif} th{text-align:left;padding-right:1em} img{border:1px solid #888;margin:4px}</style>
      </head>
      <body>
        <xsl:if test="$misc[@Key='PHOTO_IMG_LOCATION']">
          <img id="photo" alt="Photo" src="{$misc[@Key='PHOTO_IMG_LOCATION']}"/>
        </xsl:if>
        <xsl:if test="$misc[@Key='SIGN_IMG_LOCATION']">
          <img id="signature" alt="Signature" src="{$misc[@Key='SIGN_IMG_LOCATION']}"/>
        </xsl:if>
        <table>
          <xsl:call-template name="row"><xsl:with-param name="label">Card Country</xsl:with-param><xsl:with-param name="value" select="CardCountry"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">ID Number</xsl:with-param><xsl:with-param name="value" select="IdNumber"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Card Serial Number</xsl:with-param><xsl:with-param name="value" select="CardSerialNumber"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Name (English)</xsl:with-param><xsl:with-param name="value" select="EnglishFullName"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Name (Arabic)</xsl:with-param><xsl:with-param name="value" select="ArabicFullName"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Gender</xsl:with-param><xsl:with-param name="value" select="Gender"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Nationality</xsl:with-param><xsl:with-param name="value" select="NationalityCode"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Date of Birth</xsl:with-param><xsl:with-param name="value" select="BirthDate"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Issue Date</xsl:with-param><xsl:with-param name="value" select="CardIssueDate"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Expiry Date</xsl:with-param><xsl:with-param name="value" select="CardexpiryDate"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Passport Number</xsl:with-param><xsl:with-param name="value" select="PassportNumber"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Employer (English)</xsl:with-param><xsl:with-param name="value" select="EmploymentNameEnglish"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Employer (Arabic)</xsl:with-param><xsl:with-param name="value" select="EmploymentNameArabic"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Occupation (English)</xsl:with-param><xsl:with-param name="value" select="OccupationEnglish"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="label">Occupation (Arabic)</xsl:with-param><xsl:with-param name="value" select="OccupationArabic"/></xsl:call-template>
          <xsl:if test="$misc[@Key='CardVerificationStatus']">
            <xsl:call-template name="row"><xsl:with-param name="label">Card Status</xsl:with-param><xsl:with-param name="value" select="$misc[@Key='CardVerificationStatus']"/></xsl:call-template>
          </xsl:if>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
